/*
 * Moves the player sideways, using keyboard input on desktop and the accelerometer elsewhere, and
 * keeps x within ±500. GameLevel.wind changes how quickly speed changes. Head, RightLeg and
 * LeftLeg are called by name from the tamping scripts. Each hit adds to the shared static score,
 * plays an animation that blocks walk animations until it ends, and reports the body part to the
 * normal or the star task manager. Update also banks points queued in Utils.newAddPlayerPoints and
 * shows one task manager or the other depending on starTasks.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	public static int	count		= 0;
	[SerializeField]
	private tk2dTextMesh pointText;

	[SerializeField]
	private GameObject	ball;
	
	public	float	speed			= 50;
	public	float	SlideSpeed		= 30;

	private	float	movex;
	private	float	moveThreshold	= 0.1f;
	private	float	iPx;

	private	tk2dSpriteAnimator	playerAnimator;
	
	private Vector3		currentPlayerPosition;
	private	bool				block = false;
	private	string				tempNameAnimation;
	
	[SerializeField]
	private TaskManager			taskManager;
	[SerializeField]
	private TaskManagerStar		taskStarManager;
	public static bool				starTasks			= false;
	private bool				newTasks		= false;

	public float				Acceleration	= 12;
	public float				SnowFactor		= 1;
	public float				RainFactor		= 1;
	private float				currentSpeed	= 0;
	private float				targetSpeed		= 0;
	private float				delta		= 1;

	public static bool			gameInPause		= false;	
	private	bool				Sliding			= false;
	
	void Start()
	{
		count = 0;
		
		playerAnimator = GetComponent<tk2dSpriteAnimator>();
		currentPlayerPosition = transform.position;
	}
	
	
	private void Head()
	{
		// A hit scores and animates only when no hit animation is running, but the tap sound plays
		// either way.
		if(tempNameAnimation == string.Empty)
		{
			block = true;
			countAdd();
			tempNameAnimation = "Head";
			playerAnimator.Play("Head");
			if(!starTasks)
				taskManager.SendMessage("vertificationTask", "head", SendMessageOptions.DontRequireReceiver);
			else
				taskStarManager.SendMessage("vertificationTask", "head", SendMessageOptions.DontRequireReceiver);
		}
		Utils.MusicManaged.ballTap();
		
	}
	
	private void Tors()
	{
		if(tempNameAnimation == string.Empty)
		{
			block = true;
			countAdd();
			tempNameAnimation = "Tors";
			playerAnimator.Play("Tors");
			if(!starTasks)
				taskManager.SendMessage("vertificationTask", "shirt", SendMessageOptions.DontRequireReceiver);
			else
				taskStarManager.SendMessage("vertificationTask", "shirt", SendMessageOptions.DontRequireReceiver);
		}
		Utils.MusicManaged.ballTap();
	}
	
	private void RightLeg()
	{
		if(tempNameAnimation == string.Empty)
		{
			block = true;
			countAdd();
			tempNameAnimation = "Right";
			playerAnimator.Play("Right");
			if(!starTasks)
				taskManager.SendMessage("vertificationTask", "foot_right", SendMessageOptions.DontRequireReceiver);
			else
				taskStarManager.SendMessage("vertificationTask", "foot_right", SendMessageOptions.DontRequireReceiver);
		}
		Utils.MusicManaged.ballTap();
	}
	
	private void LeftLeg()
	{
		if(tempNameAnimation == string.Empty)
		{
			block = true;
			countAdd();
			tempNameAnimation = "Left";
			playerAnimator.Play("Left");
			if(!starTasks)
				taskManager.SendMessage("vertificationTask", "foot_left", SendMessageOptions.DontRequireReceiver);
			else
				taskStarManager.SendMessage("vertificationTask", "foot_left", SendMessageOptions.DontRequireReceiver);
		}
		Utils.MusicManaged.ballTap();
	}
	
	void Update()
	{
		// tempNameAnimation is reset to empty once its clip stops playing, which re-enables
		// scoring and walk animations.
		if(!playerAnimator.IsPlaying(tempNameAnimation))
		{
			block = false;
			tempNameAnimation = string.Empty;
		}
		
		if (Utils.newAddPlayerPoints > 0)
		{
			countAdd(Utils.newAddPlayerPoints);
			Utils.newAddPlayerPoints = 0;
		}

		if(!gameInPause)
		{
			if(Application.platform == RuntimePlatform.WindowsPlayer ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.WindowsEditor)
			{
				float direction = Input.GetAxis("Horizontal");
				float accel = Acceleration;
				// Speed is per frame, not per second, and is divided by timeScale. With speed 50,
				// full input and timeScale 1, the player moves 50 units a frame.
				targetSpeed = direction * (speed  / Time.timeScale);
				
				// Rain and calm both set the speed at once. Only snow, when not Sliding, ramps
				// toward the target at half Acceleration.
				if (GameLevel.wind == "rain")
				{
					currentSpeed = targetSpeed;
				}
				else if(GameLevel.wind == "snow" && !Sliding)
				{
					accel = Acceleration/2;
					currentSpeed = IncrementTowards(currentSpeed, targetSpeed, accel);
				}
				else
				{
					currentSpeed = targetSpeed;
				}
				
				transform.Translate( new Vector3(currentSpeed, 0, 0), Space.World);
			}
			else
			{
				float dir = Input.acceleration.x;
				// Tilt under 0.1 counts as zero so a resting device does not drift.
				if (Mathf.Abs (dir) < 0.1f) {
					dir = 0;
				}
				float accel = Acceleration;
				targetSpeed = dir * (speed / Time.timeScale);
				
				if (GameLevel.wind == "rain")
				{
					currentSpeed = targetSpeed;
				}
				else if(GameLevel.wind == "snow" && !Sliding)
				{
					accel = Acceleration/2;
					currentSpeed = IncrementTowards(currentSpeed, targetSpeed, accel);
				}
				else
				{
					currentSpeed = targetSpeed;
				}
				
				transform.Translate( new Vector3(currentSpeed, 0, 0), Space.World);
			}

			if(transform.position.x > 500)
				transform.position = new Vector3(500, transform.position.y, transform.position.z);
			else if(transform.position.x < -500)
				transform.position = new Vector3(-500, transform.position.y, transform.position.z);
			
			if(!block)
			{
				// Walk animations change only after 10 units of travel from the last recorded
				// position, which then moves to the current one.
				if(transform.position.x - currentPlayerPosition.x > 10)
				{
					playerAnimator.Play("RightGo");
					currentPlayerPosition = transform.position;
				}
				else if(transform.position.x - currentPlayerPosition.x < -10)
				{
					playerAnimator.Play("LeftGo");
					currentPlayerPosition = transform.position;
				}
				// A stayPerson coroutine starts on each frame the player is within 10 units. It
				// plays Stay only if, after 0.5 s, the player is still there and no hit is
				// playing.
				if(Mathf.Abs(transform.position.x - currentPlayerPosition.x) < 10)
				{
					StartCoroutine("stayPerson");
				}
			}
		}
		
		if(starTasks)
		{
			taskStarManager.gameObject.SetActive(true);
			taskManager.gameObject.SetActive(false);
		}
		else
		{
			// Returning from star tasks finds taskManager inactive, so once it is reactivated its
			// Awake is sent again to reinitialise it.
			if(!taskManager.gameObject.active)
				newTasks = true;
			taskManager.gameObject.SetActive(true);
			taskStarManager.gameObject.SetActive(false);
			if(newTasks)
			{
				taskManager.SendMessageUpwards("Awake");
				newTasks = false;
			}
		}
	}
	
	float IncrementTowards(float n, float target, float a) {
		if (n == target) {
			return n;	
		}
		else {
			float dir = Mathf.Sign(target - n);	// must n be increased or decreased to get closer to target
			// With snow's accel of 6, deltaTime 0.02 and timeScale 1, each call moves n by 0.12
			// toward target. The sign check returns target rather than overshooting it.
			n += a * (Time.deltaTime/Time.timeScale) * dir;
			return (dir == Mathf.Sign(target - n))? n: target;	// if n has now passed target then return target, otherwise return n
		}
	}
	
	IEnumerator stayPerson()
	{
		yield return new WaitForSeconds(0.5f);
		if(Mathf.Abs(transform.position.x - currentPlayerPosition.x) < 10 && tempNameAnimation == string.Empty)
		{
			playerAnimator.Play("Stay");
			StopCoroutine("stayPerson");
		}
	}
	
	public void countAdd(int i = 0)
	{
		// Each point is scaled by GameLevel.PointsRate: with rate 2, countAdd() adds 2 and
		// countAdd(5) adds 10.
		if (i == 0)
			count += 1 * GameLevel.PointsRate;
		else
			count += i * GameLevel.PointsRate;
		
		pointText.text = count.ToString();
		pointText.Commit();

	}
}
