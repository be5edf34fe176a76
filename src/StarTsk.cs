/*
 * A bonus star falls from a random x at the top to y = -600 at speed 200. If it touches the
 * Player, the game switches to star tasks with a message and an effect; if it reaches the bottom,
 * it is destroyed.
 */
using UnityEngine;


public class StarTsk : MonoBehaviour
{
	private Color				textColor;

	private GameObject			ball;
	private GameLevel			gameLevel;
	private	GameObject			effect;
	private	tk2dTextMesh		bonusText;
	
	void Awake()
	{
		gameLevel = GameObject.Find("Level").GetComponent<GameLevel>();
		textColor.r = 255;
		textColor.g = 226;
		textColor.b = 0;
		
		ball	= GameObject.Find("Ball");
		// x is a whole number from -500 to 499, because the int Random.Range excludes its maximum.
		this.transform.position = new Vector3(Random.Range(-500, 500),600 ,-51);
		bonusText = GameObject.FindGameObjectWithTag("BonusText").GetComponent<tk2dTextMesh>();
		iTween.MoveTo(this.gameObject, iTween.Hash("y",-600,"speed",200f,"easetype","linear", "oncomplete", "destroyStar","oncompletetarget", this.gameObject));
	}
	
	private void OnTriggerStay(Collider other)
	{
		if(other.name == "Player")
		{
			Utils.MusicManaged.showPopup();
			Player.starTasks = true;
			// Both exits, a catch here and the end of the fall in destroyStar, clear
			// GameLevel.starInScene.
			GameLevel.starInScene = false;
			Utils.TextModel.showText(bonusText, new Color(1, 1, 0), "Super Game!");
			effect = Instantiate(Resources.Load("Prefabs/flare 32")) as GameObject;
			effect.transform.localPosition = this.gameObject.transform.localPosition;			
			Destroy(this.gameObject);
		}
	}
	
	void destroyStar()
	{
		GameLevel.starInScene = false;
		Destroy(this.gameObject);
	}
}
