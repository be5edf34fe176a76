using UnityEngine;

public class AccelerationBonus : Bonus
{
	public float IncreaseSpeed = 10;

	// What the bonus will do when the player picks it up  
	public override void OnActivateActions()
	{
		player.speed += IncreaseSpeed;
	}
	
	// What the bonus will do when it runs out  
	public override void OnDeactivateActions()
	{
		player.speed -= IncreaseSpeed;
	}
}
