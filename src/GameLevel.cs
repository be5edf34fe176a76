/*
 * Runs one gameplay scene. It hides the HUD and ball, plays a three-step countdown, then reveals
 * the HUD, tweens it into place and starts a weather loop. The weather loop publishes its state
 * through the static wind and windForce fields, which Player reads every frame, and it drives the
 * leaf, rain and snow particle systems. Static flags such as completeStatus, starInScene and
 * PointsRate are shared with other scripts; they are reset in Awake and Start because static
 * values outlive a scene load. A second, timer-driven wind chain (windController, waitWind,
 * randomWind and three gust coroutines) is started by name through StartCoroutine and
 * InvokeRepeating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour
{
	[SerializeField]
	private List<Texture>	backgrounds;
	[SerializeField]
	private tk2dSpriteFromTexture background;

	[SerializeField]
	public GameObject	ball;
	/// <summary>
	/// Current weather read by Player: null for calm, or "left", "right", "rain" or "snow".
	/// </summary>
	public static string wind;
	public GameObject				RainCamera;

	public List<BallController> ballsList = new List<BallController>();
	
	[SerializeField]
	private GameObject	player;
	[SerializeField]
	private GameObject	task;
	[SerializeField]
	private GameObject	taksS;
	[SerializeField]
	private GameObject	point;
	[SerializeField]
	private GameObject	time;
	[SerializeField]
	private tk2dSprite	timeTC;
	private bool 			startOfScene = true;		
	//reclame
	
	//bonus
	public static bool			starInScene;
	private GameObject			bonustime;
	private GameObject			star;
	public static bool			bonusTimeInScene;
	
	private bool		listEnable;
	private bool		bonusEnable;
	
	//wind
	[SerializeField]
	private ParticleSystem	listLeft;
	[SerializeField]
	private ParticleSystem	listRight;
		
	[SerializeField]
	private ParticleSystem	RainParticleSystem;
	[SerializeField]
	private ParticleSystem	RainDropParticleSystem;
	
	[SerializeField]
	private ParticleSystem	SnowParticleSystem;
	[SerializeField]
	private ParticleSystem	listLeftChild;
	[SerializeField]
	private ParticleSystem	listRightChild;
	[SerializeField]
	private tk2dButton		pauseButton;

	[SerializeField]
	private GameObject	counter;
	[SerializeField]
	private GameObject	timer;
	[SerializeField]
	private GameObject	tasker;
	public static bool				completeStatus;
	[SerializeField]
	private GameObject	blickBall;
	
	//added
	[SerializeField]
	private tk2dButton 	reclamePause;
	
	
	//analytic
	private static Dictionary<string, int> dg;
	
	/// <summary>
    /// Rate uses points for this game level (Default = 1)
    /// </summary>
	public static int PointsRate = 1;
	
	/// <summary>
	/// StartWind sets this to a whole number from 8 to 17 at each weather change, because
	/// Random.Range with int bounds excludes its maximum.
	/// </summary>
	public static float windForce = 12;
	
	

	void Awake()
	{
		// Statics and timeScale persist across a scene load, so a pause left on in the previous
		// scene is undone here before anything else runs.
		Time.timeScale = 1;
		Player.starTasks = false;
		starInScene = false;
		task.SetActive(false);
		point.SetActive(false);
		time.SetActive(false);
		ball.SetActive(false);
		taksS.SetActive(false);
		
		Utils.SoundManaged.SendMessageUpwards("Start");
		// The HUD objects hidden above stay hidden until this countdown finishes, about four
		// seconds of scaled time later.
		StartCoroutine("timeChose");
	}

	void Start()
	{
		completeStatus = false;
		Utils.gameScene = true;
		ChangeBackground(Utils.currentLocation);
		
		pauseButton.ButtonPressedEvent += HandlePauseButtonButtonPressedEvent;
		
		if(PluginManager.Instance.isADS)
		{
			PluginManager.bannerView.Show();
			PluginManager.bannerViewIABBanner.Hide();
		}
	}

	IEnumerator StartWind()
	{
		if(startOfScene)
		{
			startOfScene = false;
			// Only the first run of this coroutine waits, for 10 to 24 whole seconds, so play
			// starts calm.
			yield return (new WaitForSeconds(Random.Range(10,25)));
		}
		GameObject currentWind = null;
		int weatherTime = 1;
		while (true)
		{
			// j runs from 0 to 7. Four values give calm, and left wind, right wind, rain and snow
			// each get one chance in eight.
			int j = Random.Range(0,8);
			switch (j)
			{
			case 0:
			case 5:
			case 6:
			case 7:
			case 8:
				wind = null;
				weatherTime = Random.Range(3,7);				
				break;
			case 1:
				wind = "left";
				currentWind = Instantiate(Resources.Load("Prefabs/Game/EastWind")) as GameObject;
				listLeft.emissionRate = 10;
				listLeftChild.emissionRate = 10;
				weatherTime = Random.Range(5,15);
				break;
			case 2:
				wind = "right";
				currentWind = Instantiate(Resources.Load("Prefabs/Game/WestWind")) as GameObject;
				listRight.emissionRate = 10;
				listRightChild.emissionRate = 10;
				weatherTime = Random.Range(5,15);
				break;
			case 3:
				wind = "rain";
				RainParticleSystem.emissionRate = 60;
				weatherTime = Random.Range(10, 20);
				RainDropParticleSystem.emissionRate = 1;
				break;
			case 4:
				wind = "snow";
				SnowParticleSystem.emissionRate = 50;
				weatherTime = Random.Range(10,30);
				break;
			}
			windForce = Random.Range(8,18);
			yield return (new WaitForSeconds(weatherTime));
			
			// Every emitter is zeroed whatever weather just ran, so a new choice never stacks on
			// the old one.
			listLeft.emissionRate = 0;
			listLeftChild.emissionRate = 0;
			listRight.emissionRate = 0;
			listRightChild.emissionRate = 0;
			RainParticleSystem.emissionRate = 0;
			SnowParticleSystem.emissionRate = 0;
			RainDropParticleSystem.emissionRate = 0;
			if(currentWind)
				Destroy(currentWind);
			// wind is not cleared here, so during these gaps Player still sees the last weather.
			// Rain and snow are followed by 3 + 6 = 9 seconds before the next choice, wind by 3,
			// and calm by none.
			if(wind != null)
				yield return (new WaitForSeconds(3));
			if(wind == "rain" || wind == "snow")
				yield return (new WaitForSeconds(6));
		}
	}
	
	
	private void HandleReclamePauseButtonPressedEvent (tk2dButton source)
	{
		// Freezing time stops every scaled wait. While Utils.reclameNow is true, the pause button
		// and Escape do nothing until PausePopup's resume clears it.
		Time.timeScale = 0;
		Utils.reclameNow = true;
		Player.gameInPause = true;
	}
	private void HandlePauseButtonButtonPressedEvent(tk2dButton source)
	{
		if(!Utils.reclameNow)
		{
			Utils.popupController.showPopup("Prefabs/PausePopup");
		}
	}

	void Update()
	{
		// Escape is ignored once the level is complete or while reclameNow is set.
		if(!completeStatus && Input.GetKeyDown(KeyCode.Escape) && !Utils.reclameNow)
		{
			Utils.popupController.showPopup("Prefabs/PausePopup");
		}
		
	}
	
	void windController()
	{
		// Leaves are stopped on every tick. With time left and listEnable false it queues
		// waitWind; otherwise randomWind(0) takes the calm stayWind path.
		if(Timer.theTimer > 0)
		{
			listLeft.emissionRate = 0.0f;
			listLeftChild.emissionRate = 0.0f;
			listRight.emissionRate = 0.0f;
			listRightChild.emissionRate = 0.0f;
			if(!listEnable)
				StartCoroutine("waitWind", 5);
			
		}
		else
		{
			listLeft.emissionRate = 0.0f;
			listLeftChild.emissionRate = 0.0f;
			listRight.emissionRate = 0.0f;
			listRightChild.emissionRate = 0.0f;
			randomWind(0);
		}
	}
	
	private void ChangeBackground(string currentLocation)
	{
		// Unknown names fall back to index 0, and backgrounds must hold at least three textures
		// for "Stadion" to work.
		background.Clear();
		switch (currentLocation)
		{
			case "Lower park":
				background.texture = backgrounds[0];
				break;
			case "Town":
				background.texture = backgrounds[1];
				break;
			case "Stadion":
				background.texture = backgrounds[2];
				break;
			default:
				background.texture = backgrounds[0];
				break;
		}
		background.ForceBuild();
	}
	
	
	IEnumerator waitWind(int time)
	{
		Debug.Log("Start Wait Wind");
		// Waits a fixed five seconds, then sets listEnable so the next gust shows leaves.
		// Random.Range(0,3) gives 0 for calm, 1 for east and 2 for west.
		yield return new WaitForSeconds(5);
		listEnable = true;
		randomWind(Random.Range(0,3));
		StopCoroutine("waitWind");
	}
	
	IEnumerator eastWind(int time)
	{
		Debug.Log("eastWind");
		Object currentWind = Instantiate(Resources.Load("Prefabs/Game/EastWind"));
		// listEnable is consumed here, so leaves appear only once per waitWind.
		if(listEnable)
		{
			listLeft.emissionRate = 10;
			listLeftChild.emissionRate = 10;
			listEnable = false;
		}
		
		// The repeating windController is cancelled for the gust and restarted at its end with no
		// delay and a 1.25 s period, so only one gust runs at a time.
		CancelInvoke("windController");
		yield return new WaitForSeconds(5);
		Destroy(currentWind);
		wind = null;
		InvokeRepeating("windController", 0, 1.25f);
		StopCoroutine("eastWind");
	}
	
	IEnumerator westWind(int time)
	{
		Debug.Log("westWind");
		Object currentWind = Instantiate(Resources.Load("Prefabs/Game/WestWind"));
		if(listEnable)
		{
			listRight.emissionRate = 10;
			listRightChild.emissionRate = 10;
			listEnable = false;
		}
		
		CancelInvoke("windController");
		yield return new WaitForSeconds(time);
		Destroy(currentWind);
		wind = null;
		InvokeRepeating("windController", 0, 1.25f);
		StopCoroutine("westWind");
	}
	
	
	IEnumerator stayWind(int time)
	{
		Debug.Log("stayWind");
		CancelInvoke("windController");
		yield return new WaitForSeconds(time);
		InvokeRepeating("windController", 0, 1.25f);
		StopCoroutine("stayWind");
	}
	
	void randomWind(int r)
	{
		// 1 and 2 start a gust. Any other value, including 0, means calm.
		switch (r)
		{
			case 1:
				wind = "left";
				StartCoroutine("eastWind", 5);
				break;
			case 2:
				wind = "right";
				StartCoroutine("westWind", 5);
				break;
			default:
				wind = null;
				StartCoroutine("stayWind", 5);
				break;
		}
	}
	
	IEnumerator timeChose ()
	{
		yield return (new WaitForSeconds(1));
		timeTC.SetSprite("start_2");
		yield return (new WaitForSeconds(1));
		timeTC.SetSprite("start_1");
		yield return (new WaitForSeconds(1));
		timeTC.SetSprite("start");
		yield return (new WaitForSeconds(1));
		// Destroy on a component removes only the countdown sprite and leaves its GameObject in
		// the scene.
		Destroy(timeTC);
		taksS.SetActive(false);
		task.SetActive(true);
		point.SetActive(true);
		time.SetActive(true);
		ball.SetActive(true);
		StartCoroutine("StartWind");
		// HUD pieces slide to their on-screen x or y positions with an elastic overshoot.
		iTween.MoveTo(point, iTween.Hash("x",-502f,"speed",300f,"easeType",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(timer, iTween.Hash("x",502f,"speed",300f,"easeType",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(tasker, iTween.Hash("y",324f,"speed",300f,"easeType",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(pauseButton.gameObject, iTween.Hash("x",502f,"speed",300f,"easeType",iTween.EaseType.easeOutElastic));
		StopCoroutine("timeChose");
	}
}
