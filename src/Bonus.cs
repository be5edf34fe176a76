/*
 * Base for falling pickups: each spawns above the screen and drifts down, and touching the player
 * hides it, shows its text, runs the subclass's OnActivateActions, and after Duration seconds runs
 * OnDeactivateActions and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class Bonus : MonoBehaviour
{	
	// What the bonus will do when the player picks it up  
	public abstract void OnActivateActions();
	
	// What the bonus will do when it runs out  
	public abstract void OnDeactivateActions();
	
	/// <summary>
	/// Seconds between pickup and OnDeactivateActions.
	/// </summary>
	public float Duration = 8;
	public string TextOnActivate = "Text";
	
	[HideInInspector]
	public List<BallController> BallControllersList = new List<BallController>();

	[HideInInspector]
	public Player player;
	[HideInInspector]
	public tk2dTextMesh bonusText;
	[HideInInspector]
	public GameLevel gameLevel;
	
	void Start()
	{
		Destroy(gameObject, 20);

		// Each lookup throws if no object carries the tag.
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>();

		bonusText = GameObject.FindGameObjectWithTag ("BonusText").GetComponent <tk2dTextMesh>();

		gameLevel = GameObject.FindGameObjectWithTag ("GameLevel").GetComponent<GameLevel>();
	
		// Integer Range gives x from -500 to 499, and falling 1200 units at speed 200 takes six
		// seconds.
		transform.position = new Vector3 (Random.Range(-500,500), 600, -51);
		iTween.MoveTo(gameObject, iTween.Hash("y", -600, "speed", 200f, "easetype", "linear"));
	}

	// When colliding with a ball, activate the bonus  
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
			ActivateBonus();
	}
	
	// Obtain the bonus  
	public void ActivateBonus()
	{
		Debug.Log ("Activate Bonus");
		
		// The object is hidden rather than destroyed, since it must live on to run BonusTimer.
		Destroy (transform.GetChild(0).gameObject);
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
		
		Utils.MusicManaged.showPopup();
		Utils.TextModel.showText(bonusText, new Color (255,256,0), TextOnActivate);
		
		GameObject effect;
		effect = Instantiate (Resources.Load ("Prefabs/flare 32")) as GameObject;
		
		effect.transform.localPosition = gameObject.transform.localPosition;
	
		OnActivateActions();
		StartCoroutine("BonusTimer");
	}
	
	public void DeactivateBonus()
	{
		OnDeactivateActions();
		Destroy(gameObject);
	}
	
	public IEnumerator BonusTimer()
	{
		// This counts scaled time, so a timeScale of zero stalls it.
		yield return new WaitForSeconds (Duration);
		 
		DeactivateBonus();
	}
}
