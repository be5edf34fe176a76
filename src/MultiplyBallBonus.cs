/*
 * Splits gameLevel.ball into two extra clones placed 100 units above it and launched upward and
 * sideways, adding both to gameLevel.ballsList so later ball bonuses reach them.
 */
using UnityEngine;

public class MultiplyBallBonus : Bonus
{
		// What the bonus will do when the player picks it up  
		public override void OnActivateActions()
		{
				GameObject ball = gameLevel.ball;
				GameObject instantiatedGameObject;

				Vector3 leftClonePos = ball.transform.position;
				Vector3 rightClonePos = ball.transform.position;

				// Near either edge both clones go toward the centre: a ball at x = 600 yields
				// clones at x = 500 and 400, while otherwise they land 100 units to each side.
				if (ball.transform.position.x > 500)
				{
						leftClonePos = ball.transform.position + new Vector3(-100, 100, 0);
						rightClonePos = ball.transform.position + new Vector3(-200, 100, 0);
				}
				else if (ball.transform.position.x < -500)
				{
						leftClonePos = ball.transform.position + new Vector3(100, 100, 0);
						rightClonePos = ball.transform.position + new Vector3(200, 100, 0); 
				}
				else
				{
						leftClonePos = ball.transform.position + new Vector3(-100, 100, 0);
						rightClonePos = ball.transform.position + new Vector3(100, 100, 0); 
				}

				instantiatedGameObject = Instantiate(ball, leftClonePos, Quaternion.identity) as GameObject;
				// Each clone gets an upward speed of 200 plus a sideways force of 300, left for
				// the first and right for the second.
				instantiatedGameObject.rigidbody.velocity = Vector3.up * 200;
				instantiatedGameObject.rigidbody.AddForce(Vector3.left * 300);
				gameLevel.ballsList.Add(instantiatedGameObject.GetComponent<BallController>());

				instantiatedGameObject = Instantiate(ball, rightClonePos, Quaternion.identity) as GameObject;
				gameLevel.ballsList.Add(instantiatedGameObject.GetComponent<BallController>());
				instantiatedGameObject.rigidbody.velocity = Vector3.up * 200;
				instantiatedGameObject.rigidbody.AddForce(Vector3.right * 300);
		}

		// What the bonus will do when it runs out  
		public override void OnDeactivateActions() { }
}
