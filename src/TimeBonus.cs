using UnityEngine;

public class TimeBonus : Bonus
{
	public float TimeToAdd = 10;
	
	// What the bonus will do when the player picks it up  
	public override void OnActivateActions()
	{
		Timer.theTimer += TimeToAdd;
	}
	
	// What the bonus will do when it runs out  
	public override void OnDeactivateActions() { }
}
