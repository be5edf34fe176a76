using UnityEngine;

public class SoundManaged : MonoBehaviour
{
	void Awake()
	{
		Utils.SoundManaged = this;
	}

	// (Re)starts the game's music
	void Start()
	{
		GetComponent<AudioSource>().Play();
	}
}
