// The host's part: builds in code what the Game scene file and the game's prefabs hold, and
// registers them with the engine stand-in. Art is a blank placeholder.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// DeclaredOnly makes GetField look at one class only, which is why Add walks the base types
	/// itself, and NonPublic lets it reach private serialized fields.
	/// </summary>
	private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	/// <summary>
	/// Set in Prefabs before any ball is built; Ball hands it to each BallController, so a ball
	/// built earlier would get null.
	/// </summary>
	private static GameObject shadowPrefab;

	/// <summary>
	/// Must run before Host.Load("Game"), which looks the builder up in Host.scenes; it also builds
	/// the prefabs that the scene's ball reads from Resources.
	/// </summary>
	public static void Register()
	{
		Host.scenes["Game"] = Build;
		// Loading the main menu destroys the game's objects and builds nothing in their place.
		Host.scenes["Main Menu"] = () => { };
		// Host.Build holds back Awake until Prefabs returns, so fields set through Add are in
		// place before any script wakes.
		Host.Build(Prefabs);
	}

	private static void Prefabs()
	{
		// Each type becomes a prefab under Prefabs/Bonuses named after it; this loop runs first
		// because Ball loads StarTaskBonus from there.
		foreach (System.Type type in new[] { typeof(AccelerationBonus), typeof(ADSBonus), typeof(DoubleScoresBonus),
			typeof(GlassBallBonus), typeof(IceBallBonus), typeof(IronBallBonus), typeof(MultiplyBallBonus), typeof(PaperBallBonus),
			typeof(SlowTimeBonus), typeof(StarTaskBonus), typeof(StoneBallBonus), typeof(TimeBonus), typeof(WoodBallBonus),
			typeof(BonusTime), typeof(StarTsk) })
		{
			GameObject bonus = Make(type.Name, null, 0, 0, "Bonus");
			// AddComponent is called through reflection because the type is known only at run
			// time; only components that turn out to be a Bonus get an activation text, here the
			// type's own name.
			if (typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(bonus, null) is Bonus b)
				b.TextOnActivate = type.Name;
			Add<BoxCollider>(bonus, "isTrigger", true, "size", new Vector3(60, 60, 60));
			Add<Renderer>(bonus);
			Make("Icon", bonus.transform);
			Resources.Add("Prefabs/Bonuses/" + type.Name, bonus);
		}
		shadowPrefab = Make("Shadow", null, 0, -300);
		Add<BallShadow>(shadowPrefab);
		// Host.Asset takes the shadow and its children out of the live object list, so frames skip
		// it and Host.Load does not destroy it.
		Host.Asset(shadowPrefab);
		foreach (var (name, type, windRate) in new[] { ("Ball", BallType.Normal, 1f), ("GlassBall", BallType.Glass, 1f),
			("IceBall", BallType.Ice, 1f), ("IronBall", BallType.Iron, 0.3f), ("PaperBall", BallType.Paper, 2f),
			("StoneBall", BallType.Stone, 0.5f), ("WoodBall", BallType.Wood, 0.8f) })
			Resources.Add("Prefabs/Balls/" + name, Ball(name, type, windRate));

		GameObject pause = Make("PausePopup");
		// After the object, Add takes name and value pairs, each setting the field of that name on
		// the new component.
		Add<PausePopup>(pause, "mainButton", Button("main", pause), "resumeButton", Button("resume", pause));
		Resources.Add("Prefabs/PausePopup", pause);
		GameObject complete = Make("CompletePopup");
		Add<CompleteScript>(complete, "pointText", Add<tk2dTextMesh>(Make("points", complete.transform)),
			"nextButton", Button("next", complete), "mainButton", Button("main", complete),
			"facebookButton", Button("facebook", complete), "twitterButton", Button("twitter", complete),
			"facebookActivity", Add<FacebookActivity>(complete));
		Resources.Add("Prefabs/CompletePopup", complete);
		Resources.Add("Prefabs/flare 32", Make("flare 32"));
		Resources.Add("Prefabs/Game/EastWind", Make("EastWind"));
		Resources.Add("Prefabs/Game/WestWind", Make("WestWind"));
	}

	private static void Build()
	{
		GameObject sound = Make("Sound");
		Add<AudioSource>(sound, "clip", new AudioClip { name = "music" });
		Add<SoundManaged>(sound);
		Add<MusicManaged>(sound, "tapSound", new AudioClip { name = "tap" }, "popupSound", new AudioClip { name = "pickup" });
		Add<PopupController>(Make("Popups"));
		Add<tk2dTextMesh>(Make("BonusText", null, 0, 150, "BonusText"));
		Add<BonusManager>(Make("BonusManager"));

		GameObject point = Make("Points", null, -700, 290);
		GameObject timer = Make("Timer", null, 700, 290);
		GameObject time = Make("Time", timer.transform);
		// The text mesh argument is evaluated first, so it already exists when Add<Timer> stores
		// it in the private timeText field.
		Add<Timer>(time, "timeText", Add<tk2dTextMesh>(time));
		GameObject tasker = Make("Tasker", null, 0, 400);
		GameObject task = Make("Task", tasker.transform);
		TaskManager taskManager = Add<TaskManager>(task, "taskText", Add<tk2dTextMesh>(task));
		GameObject taskStar = Make("TaskStar", tasker.transform);
		TaskManagerStar taskStarManager = Add<TaskManagerStar>(taskStar, "taskText", Add<tk2dTextMesh>(taskStar));

		GameObject ball = Ball("Ball", BallType.Normal, 1f);
		GameObject player = Make("Player", null, 0, -200, "Player");
		Add<BoxCollider>(player, "isTrigger", true, "size", new Vector3(80, 200, 10));
		Add<tk2dSpriteAnimator>(player, "clips", new[] { "Head", "Left", "Right", "RightGo", "LeftGo", "Stay" });
		Player p = Add<Player>(player, "pointText", Add<tk2dTextMesh>(point),
			"taskManager", taskManager, "taskStarManager", taskStarManager);
		// Offsets are local to the player at (0, -200): the head box is centred at (0, -110) in
		// the world and the legs at (-40, -260) and (40, -260).
		Part<HeadTampig>("Head", player, 0, 90, 60, ball, p);
		Part<LeftLegTamping>("LeftLeg", player, -40, -60, 50, ball, p);
		Part<RightLegTamping>("RightLeg", player, 40, -60, 50, ball, p);

		GameObject level = Make("Level", null, 0, 0, "GameLevel");
		ParticleSystem listLeft = Particles("listLeft", null), listRight = Particles("listRight", null);
		// The background names are the three location names in Utils, and ballsList starts with
		// the one ball built above.
		Add<GameLevel>(level, "backgrounds", new List<Texture> { new Texture { name = "Lower park" },
			new Texture { name = "Town" }, new Texture { name = "Stadion" } },
			"background", Add<tk2dSpriteFromTexture>(Make("Background")), "ball", ball,
			"task", task, "taksS", taskStar, "point", point, "time", time,
			"timeTC", Add<tk2dSprite>(Make("Countdown", null, 0, 0), "spriteName", "start_3"),
			"listLeft", listLeft, "listRight", listRight, "listLeftChild", Particles("listLeftChild", listLeft),
			"listRightChild", Particles("listRightChild", listRight), "RainParticleSystem", Particles("Rain", null),
			"RainDropParticleSystem", Particles("RainDrop", null), "SnowParticleSystem", Particles("Snow", null),
			"pauseButton", Add<tk2dButton>(Make("PauseButton", null, 700, 250)), "timer", timer, "tasker", tasker,
			"ballsList", new List<BallController> { ball.GetComponent<BallController>() });
	}

	// A ball starts at the top and falls onto the player's head in a second or two.
	private static GameObject Ball(string name, BallType type, float windRate)
	{
		GameObject ball = Make(name, null, 0, 300, "Ball");
		ball.transform.localPosition.z = -100;
		Add<BallController>(ball, "Type", type, "ShadowPrefab", shadowPrefab, "affectedByWindRate", windRate,
			"StarTaskBonusPrefab", Resources.Load("Prefabs/Bonuses/StarTaskBonus"), "BallTrail", Add<TrailRenderer>(ball));
		// The host divides forces by mass, so at 0.1 a push changes the ball's velocity ten times
		// as much as at 1.
		Add<Rigidbody>(ball, "mass", 0.1f);
		Add<SphereCollider>(ball, "radius", 25f);
		return ball;
	}

	/// <summary>
	/// Adds a square trigger of the given size at a local offset on the player; T must declare or
	/// inherit fields named ball and player.
	/// </summary>
	private static void Part<T>(string name, GameObject player, float x, float y, float size, GameObject ball, Player p) where T : Component, new()
	{
		GameObject part = Make(name, player.transform, x, y);
		Add<BoxCollider>(part, "isTrigger", true, "size", new Vector3(size, size, 10));
		Add<T>(part, "ball", ball, "player", p);
	}

	private static ParticleSystem Particles(string name, ParticleSystem parent)
	{
		return Add<ParticleSystem>(Make(name, parent ? parent.transform : null));
	}

	private static tk2dButton Button(string name, GameObject popup)
	{
		return Add<tk2dButton>(Make(name, popup.transform));
	}

	private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	// Sets fields, private serialized ones too, as Unity's loader does.
	private static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
	{
		// AddComponent wakes the object unless a Host.Build is running, so outside one Awake would
		// run before the fields below are set.
		T c = g.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			System.Type t = typeof(T);
			// The walk climbs from T to the first class declaring the field; a name no class
			// declares runs past object and throws.
			while (t.GetField((string)fields[i], Members) == null)
				t = t.BaseType;
			t.GetField((string)fields[i], Members).SetValue(c, fields[i + 1]);
		}
		return c;
	}
}
