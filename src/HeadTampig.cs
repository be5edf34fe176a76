/*
 * Bounces a ball off the player's head when the mouse or touch is released while a ball is inside
 * this trigger, then tells Player to play the head hit.
 */
using UnityEngine;
using System.Collections;

public class HeadTampig : MonoBehaviour 
{
	[SerializeField]
	private GameObject				ball;
	[SerializeField]
	private Player					player;
	public float 					UpForce			= 400;
	public float 					SideForce		= 1000;
	private float					forceRate		= 1f;


	private void tampingHead()
	{
		
		ball.rigidbody.velocity = Vector3.up*UpForce*forceRate;
		// Beyond ±200 in x, the ball is also pushed toward the centre. At x = 300 it gets 1000
		// units of force to the left; between the limits it goes straight up.
		if(player.transform.position.x > 200.0f)
			ball.rigidbody.AddForce(Vector3.left*SideForce*forceRate);
		else if(player.transform.position.x < -200.0f)
			ball.rigidbody.AddForce(Vector3.right*SideForce*forceRate);
		ball.rigidbody.angularVelocity = new Vector3(Random.Range(0,5), Random.Range(0,5), Random.Range(0,5));
		player.SendMessage("Head", SendMessageOptions.DontRequireReceiver);
		StartCoroutine("blockTamping");

	}
	
	IEnumerator blockTamping()
	{
		// Every child of the player must carry a BoxCollider. All of them are switched off for
		// half a second so that one release cannot register several hits.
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
			BallType ballType = other.GetComponent<BallController>().Type;
			// Iron and Stone balls cannot be headed and are ignored.
			if(Input.GetMouseButtonUp(0)  && (ballType != BallType.Iron && ballType != BallType.Stone))
			{
				ball = other.gameObject;			
				tampingHead();
			}
		}
	}
}
