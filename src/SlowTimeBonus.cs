using UnityEngine;

public class SlowTimeBonus : Bonus
{
		public float SlowTime = 0.75f;

		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				Time.timeScale = SlowTime;
				Time.fixedDeltaTime *= SlowTime;
		}

		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f;
		}
}
