/*
 * Moves a ball each frame with a constant downward force and a sideways wind force read from
 * GameLevel's static fields, with ice balls pushed the opposite way. When the ball drops below
 * -315, destroyBall checks over two seconds whether it stays below -250. If it is the level's only
 * ball it is reset to a spawn point; otherwise it is removed from gameLevel.ballsList and
 * destroyed with its shadow. A lone glass ball swaps itself for a normal ball through ChangeBall
 * on its third reset. Ice balls also pause a touched Bonus object's iTween animation for two
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum BallType
{
    Wood,
    Glass,
    Ice,
    Iron,    
    Paper,
    Stone,
    Normal
}

public class BallController : MonoBehaviour
{
    public BallType Type;
    public GameObject ShadowPrefab;
    public GameObject StarTaskBonusPrefab;
    public TrailRenderer BallTrail;
    private GameObject shadow;
    private Transform cachedTransform;
    private GameLevel gameLevel;
    public float affectedByWindRate = 1f;
    private Transform blickBall;
    private tk2dTextMesh bonusText;
    /// <summary>
    /// Counts down on each reset of a lone glass ball, so it reaches zero on the third reset.
    /// </summary>
    private int BreakGlassBallCount = 3;
    void Start() 
    {
        bonusText = GameObject.FindGameObjectWithTag("BonusText").GetComponent<tk2dTextMesh>();   
        cachedTransform = transform;
        gameLevel = GameObject.FindGameObjectWithTag("GameLevel").GetComponent<GameLevel>();         
        // The shadow starts at zero scale and BallShadow grows it as the ball falls.
        shadow = Instantiate(ShadowPrefab, ShadowPrefab.transform.position, Quaternion.identity) as GameObject;
        shadow.GetComponent<BallShadow>().ball = gameObject;
        shadow.transform.localScale = Vector3.zero;
        // ChangeBall picks prefabs by fixed indexes, so the order of the prefabs loaded from
        // Prefabs/Balls decides which prefab each type gets.
        ballPrefabs = Resources.LoadAll<GameObject>("Prefabs/Balls"); 
    }
    
    void Update()
    {
        // Forces and fall checks are skipped while Player.gameInPause is set.
        if(!Player.gameInPause)
        {
            moveBall ();

            // Below -315 the ball may be lost, and destroyBall then confirms this before acting.
            if(cachedTransform.position.y < -315)
            {
                StartCoroutine("destroyBall");             
            }
        }
    }
    
    private void moveBall()
    { 
        
        rigidbody.AddForce(Vector3.down * 50);
        
        float windForce = GameLevel.windForce;
        if(Type == BallType.Ice) 
        {
            // An ice ball is pushed by the reversed wind.
            windForce = -windForce;
        }
        
        // A "left" wind pushes toward +x and a "right" wind toward -x, and both add an upward lift
        // of 3 scaled by affectedByWindRate; any other value adds no wind. Example: windForce 10,
        // rate 0.5, an ice ball and "left" give a sideways force of -5 plus an upward force of
        // 1.5.
        switch(GameLevel.wind)
        {
            case "left":
                rigidbody.AddForce(Vector3.right * windForce * affectedByWindRate);    
                rigidbody.AddForce(Vector3.up * 3 * affectedByWindRate);
                break;
                   
            case "right":
                rigidbody.AddForce(Vector3.left * windForce * affectedByWindRate);    
                rigidbody.AddForce(Vector3.up * 3 * affectedByWindRate);
                break;
        }            
    }    

    IEnumerator destroyBall()
    {
        // Both checks, one second apart, must find the ball below -250, so a ball that rises back
        // above that line is left alone.
        yield return new WaitForSeconds (1);

        Vector3 position = cachedTransform.position;
        
        if(position.y < -250)
        {
            yield return new WaitForSeconds (1);
            
            position = cachedTransform.position;
            
            if(position.y < -250)
            {            
                // The last ball is never destroyed. It is moved to (0, 400, -100) with its
                // velocity cleared and its shadow hidden.
                if(gameLevel.ballsList.Count == 1)
                {
                	// Turning the trail off for half a second keeps it from drawing a streak
                	// across the jump.
                	StartCoroutine("destroyTrailRender");
					
					cachedTransform.position = new Vector3(0, 400, -100);
					rigidbody.velocity = Vector3.zero;
					rigidbody.AddForce(Vector3.zero);
					shadow.transform.localScale = Vector3.zero;
                    
                    if(Type == BallType.Glass)
                    {
                        // On the third reset the glass ball becomes a normal ball and a star bonus
                        // is spawned at the origin.
                        if(--BreakGlassBallCount == 0)
                        {
                            StartCoroutine("ChangeBall", BallType.Normal);
                            Debug.Log("Create Bonus From Glass");
                            Instantiate(StarTaskBonusPrefab, Vector3.zero, Quaternion.identity);
                        }
                    }                    
                }
                else 
                {                    
                    gameLevel.ballsList.Remove(this);
                    
                    // Promotes the first remaining ball when this ball was the level's current one.
                    if((gameLevel.ballsList.Count > 0) && gameLevel.ball == gameObject) 
					{
						gameLevel.ball = gameLevel.ballsList[0].gameObject;
					}
                        
                    // The shadow is a separate object created in Start, so it must be destroyed
                    // along with the ball.
                    Destroy(shadow.gameObject);
            		Destroy(gameObject);
                }
            }
            else
            {
                StopCoroutine("destroyBall");
            }
        }
        else
        {
            StopCoroutine("destroyBall");
        }
    }

	IEnumerator destroyTrailRender () 
	{
            BallTrail.enabled = false;
            yield return new WaitForSeconds(0.5f);
            BallTrail.enabled = true;
            StopCoroutine("destroyTrailRender");
	}
    
    public GameObject[] ballPrefabs;

    /// <summary>
    /// Waits 0.1 seconds, then spawns the chosen prefab at this ball's pose with its velocity. It
    /// puts the new ball in ballsList in place of this one, makes it gameLevel.ball, and destroys
    /// this ball and its shadow.
    /// </summary>
    IEnumerator ChangeBall(BallType type)
    {
        // Index 0 stays the prefab for any type that has no case below.
        GameObject prefab = ballPrefabs[0];   
        
        switch (type) 
        {
            case BallType.Normal :
                prefab = ballPrefabs[0];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Normal Ball");
            break;
            
            case BallType.Glass :
                prefab = ballPrefabs[1];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Glass Ball - Crashed");
            break;

            case BallType.Ice :
                prefab = ballPrefabs[2];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Ice Ball - Freeze bonus");
            break;

            case BallType.Iron :
                prefab = ballPrefabs[3];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Iron Ball - Strong");
            break;

            case BallType.Paper :
                prefab = ballPrefabs[4];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Paper Ball - Imponderable");
            break;

            case BallType.Stone :
                prefab = ballPrefabs[5];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Normal Ball - Heavy");
            break;

            case BallType.Wood :
                prefab = ballPrefabs[6];
                Utils.TextModel.showText(bonusText, new Color(255f, 256f, 0f), "Normal Ball");
            break;          
            }            

            yield return new WaitForSeconds (0.1f);
            GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
            go.rigidbody.velocity = rigidbody.velocity;
            gameLevel.ballsList.Remove(this);
            gameLevel.ballsList.Add(go.GetComponent<BallController>());           
            gameLevel.ball = go;           
           
            Destroy(shadow.gameObject);
            Destroy(gameObject);            
        
    }
    
    void OnTriggerEnter (Collider col)
    {
        // Only ice balls react to entering a Bonus trigger.
        if(col.tag == "Bonus")
        {
            if(Type == BallType.Ice)
            {
                StartCoroutine("FreezeBonus", col.gameObject);                
            }
        }
    }
    
    IEnumerator FreezeBonus (GameObject obj)
    {
        iTween.Pause(obj);
        yield return new WaitForSeconds (2);
        iTween.Resume(obj);
    }
}
