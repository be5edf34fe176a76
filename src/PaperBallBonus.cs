using UnityEngine;

public class PaperBallBonus : Bonus
{
		public Texture DiffuseTexture;
		public Texture BumpTexture;

		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						ball.StartCoroutine("ChangeBall", BallType.Paper);
				}
		}

		// What the bonus will do when it runs out  
		public override void OnDeactivateActions()
		{
				foreach (BallController ball in gameLevel.ballsList)
				{
						if (ball.Type == BallType.Paper)
						{
								ball.StartCoroutine("ChangeBall", BallType.Normal);
						}
				}
		}
}
