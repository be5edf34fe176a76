/*
 * Falling pickup that adds 20 seconds to Timer.theTimer when it touches the object named Player,
 * and clears GameLevel.bonusTimeInScene whether it is caught or falls off the bottom.
 */
using UnityEngine;

public class BonusTime : MonoBehaviour
{
		Color textColor;
		GameObject effect;
		tk2dTextMesh bonusText = null;
	
		void Awake()
		{
				textColor.r = 255;
				textColor.g = 226;
				textColor.b = 0;

				bonusText = GameObject.FindGameObjectWithTag ("BonusText").GetComponent <tk2dTextMesh>();

				
				transform.position = new Vector3 (Random.Range(-500,500), 600, -51);
				// When the fall ends, iTween calls destroyTime on this object.
				iTween.MoveTo(gameObject, iTween.Hash("y", -600, "speed", 200f, "easetype", "linear", "oncomplete", "destroyTime", "oncompletetarget", gameObject));
		}
		
		void OnTriggerStay(Collider other)
		{
				// Matches by name, not by tag as Bonus does.
				if (other.name == "Player")
				{
						Utils.MusicManaged.showPopup();
						Timer.theTimer += 20;
						GameLevel.bonusTimeInScene = false;
						
						Utils.TextModel.showText(bonusText, new Color (255,256,0), "+20 seconds!");
						
						effect = Instantiate (Resources.Load ("Prefabs/flare 32")) as GameObject;
						effect.transform.localPosition = gameObject.transform.localPosition;
						// Destroying here stops OnTriggerStay from granting time again on later
						// frames.
						Destroy(gameObject);
				}
		}
		
		void destroyTime()
		{
				GameLevel.bonusTimeInScene = false;
				Destroy (gameObject);			
		}
}
