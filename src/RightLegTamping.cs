/*
 * Kicks a ball inside this trigger up and to the right on mouse release, scaling the kick by ball
 * type. It then tells Player to play the right-leg hit and briefly disables the player's
 * colliders.
 */
using UnityEngine;
using System.Collections;

public class RightLegTamping : MonoBehaviour
{
	[SerializeField]
	private GameObject				ball;
	[SerializeField]
	private Player					player;

	public float 					UpForce			= 550;
	public float 					SideForce		= 1200;
	private float					forceRate		= 1f;

	
	private void tampingLeg()
	{
		
		
		// Heavier balls fly lower. An Iron ball gets 550 × 0.8 = 440 upward speed and 1200 × 0.8 =
		// 960 sideways force.
		if(ball.GetComponent<BallController>().Type == BallType.Stone)
		{
			forceRate = 0.6f;
		}
		else if(ball.GetComponent<BallController>().Type == BallType.Iron)
		{
			forceRate = 0.8f;
		}
		else
			forceRate = 1f;
		
		
		ball.rigidbody.velocity = Vector3.up*UpForce*forceRate;
		
		// The sign is flipped after the upward velocity is set, so an Ice ball still rises but is
		// pushed left instead of right.
		if(ball.GetComponent<BallController>().Type == BallType.Ice)
		{
			forceRate = -forceRate;
		}
		
		ball.rigidbody.AddForce(Vector3.right*SideForce*forceRate);
		
		ball.rigidbody.angularVelocity = new Vector3(Random.Range(0,5), Random.Range(0,5), Random.Range(0,5));
		player.SendMessage("RightLeg", SendMessageOptions.DontRequireReceiver);
		StartCoroutine("blockTamping");
		
	}
	
	IEnumerator blockTamping()
	{
		// Every child of the player must carry a BoxCollider. All of them are off for half a
		// second so that one release cannot score several hits.
		for ( int i = 0; i < player.transform.childCount; i++ )
	    {
			player.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
		}
		yield return new WaitForSeconds(0.5f);
		for ( int i = 0; i < player.transform.childCount; i++ )
	    {
		player.transform.GetChild(i).GetComponent<BoxCollider>().enabled = true;
	    }
	}	
	
	private void OnTriggerStay(Collider other)
	{
		if(other.tag == "Ball")
		{
			if(Input.GetMouseButtonUp(0))
			{
				ball = other.gameObject;			
				tampingLeg();
			}
		}
	}
}
