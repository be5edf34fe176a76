using UnityEngine;

public class GlassBallBonus : Bonus
{
		public Texture DiffuseTexture;
		public Texture BumpTexture;

		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						ball.StartCoroutine("ChangeBall", BallType.Glass);
				}
		}
		
		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						if (ball.Type == BallType.Glass)
						{
								ball.StartCoroutine("ChangeBall", BallType.Normal);
						}
				}
		}
}
