/*
 * Keeps a shadow under its ball by copying the ball's x while keeping its own y and z. Each frame
 * the shadow grows by 0.05 if the ball moved down since the last recorded position and shrinks by
 * 0.05 if it moved up, never going below zero. BallController assigns ball when it creates the
 * shadow.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {
    
    [SerializeField]
    public GameObject ball;
    private Vector3 currentBallPosition;
    private Transform cachedTransform;
    
    // Use this for initialization
    void Start () 
    {
        // This is the reference position for the first up or down comparison.
        currentBallPosition = ball.transform.position;        
    }
    
    // Update is called once per frame
    void Update () 
    {
        if(ball.transform)
        {
            gameObject.transform.position = new Vector3(ball.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
            
            if(ball.transform.position.y < currentBallPosition.y)
            {
                // The two-argument Vector3 sets z to 0. Example: ten frames of falling grow the
                // scale from 0 to 0.5.
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + 0.05f, gameObject.transform.localScale.y + 0.05f);
                currentBallPosition = ball.transform.position;
            }
            else if(ball.transform.position.y > currentBallPosition.y)
            {            
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - 0.05f, gameObject.transform.localScale.y - 0.05f);            
                currentBallPosition = ball.transform.position;
                
                // Clamps the scale so the shadow never goes negative.
                if(gameObject.transform.localScale.x <= 0)
                {
                    gameObject.transform.localScale = Vector3.zero;
                }
            }
        }
    }
}
