/*
 * Counts the shared seconds-left value down from startTime by each frame's scaled delta, shows it
 * as a whole number and, on reaching zero, opens the complete popup once.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	// Seconds left in the level
	public static float		theTimer;
	public float			startTime		= 60;
	[SerializeField]
	private tk2dTextMesh	timeText;
	private bool			completed;

	void Start()
	{
		theTimer = startTime;
	}

	void Update()
	{
		if(completed)
			return;
		theTimer -= Time.deltaTime;
		if(theTimer <= 0)
		{
			theTimer = 0;
			completed = true;
			Utils.popupController.showPopup("Prefabs/CompletePopup");
		}
		timeText.text = ((int)theTimer).ToString();
		timeText.Commit();
	}
}
