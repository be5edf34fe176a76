/*
 * Registers itself as Utils.MusicManaged on Awake and plays the tap or popup clip once through its
 * object's AudioSource.
 */
using UnityEngine;

public class MusicManaged : MonoBehaviour
{
	[SerializeField]
	private AudioClip	tapSound;
	[SerializeField]
	private AudioClip	popupSound;

	void Awake()
	{
		Utils.MusicManaged = this;
	}

	public void ballTap()
	{
		GetComponent<AudioSource>().PlayOneShot(tapSound);
	}

	public void showPopup()
	{
		GetComponent<AudioSource>().PlayOneShot(popupSound);
	}
}
