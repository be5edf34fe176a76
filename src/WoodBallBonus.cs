using UnityEngine;

public class WoodBallBonus : Bonus
{	
		public Texture DiffuseTexture;
		public Texture BumpTexture;
		
		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						ball.StartCoroutine("ChangeBall", BallType.Wood);
				}
		}

		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						if (ball.Type == BallType.Wood)
						{
								ball.StartCoroutine("ChangeBall", BallType.Normal);
						}
				}
		}
}
