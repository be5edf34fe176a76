/*
 * Init starts Facebook and, once it reports ready, posts the current point count.
 */
using UnityEngine;

public class FacebookActivity : MonoBehaviour
{
	public void Init()
	{
		Facebook.Init(HandleFacebookReady);
	}

	private void HandleFacebookReady()
	{
		Facebook.Feed("I scored " + Player.count + " points!");
	}
}
