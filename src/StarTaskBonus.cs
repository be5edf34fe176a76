using UnityEngine;

public class StarTaskBonus : Bonus
{
		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				Player.starTasks = true;
		}
	
		// What the bonus will do when it runs out  
		public override void OnDeactivateActions() { }
}
