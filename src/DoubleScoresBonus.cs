using UnityEngine;

public class DoubleScoresBonus : Bonus
{
		public int PointsRateOnActivate = 2;
	
		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				GameLevel.PointsRate = PointsRateOnActivate;
		}
		
		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				GameLevel.PointsRate = 1;
		}
}
