using UnityEngine;

public class IceBallBonus : Bonus
{
		public Texture DiffuseTexture;
		public Texture BumpTexture;
	
		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						ball.StartCoroutine("ChangeBall", BallType.Ice);
				}
		}
	
		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						if (ball.Type == BallType.Ice)
						{
								ball.StartCoroutine("ChangeBall", BallType.Normal);
						}
				}
		}
}
