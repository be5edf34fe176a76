// The start: does Unity's part for the game's scripts. It loads the Game scene on the engine
// stand-in, then runs frames with the commands that a person types, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	private const string Usage = "commands: run N | tap N | axis X | tilt X | platform NAME | key escape | press NAME | show";

	public static void Main(string[] args)
	{
		// A second argument that is not a number throws here, outside the loop's catch.
		Utils.currentLocation = args.Length > 0 ? args[0] : "Lower park";
		UnityEngine.Random.seed = args.Length > 1 ? int.Parse(args[1]) : 1;
		// Load looks the name up in Host.scenes, which Register fills.
		GameScene.Register();
		Host.Load("Game");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// At most two parts, the command and the rest of the line, so "run 25" gives a count
			// of 25 frames.
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "run":
					case "tap":
						for (int i = int.Parse(arg); i > 0; i--)
						{
							// Host.Frame clears mouseUp at the end of each frame, so a tap is set
							// again before every frame: "tap 3" is three frames with a release
							// each.
							Input.mouseUp = words[0] == "tap";
							Host.Frame();
						}
						break;
					case "axis":
						Input.horizontal = float.Parse(arg, CultureInfo.InvariantCulture);
						break;
					case "tilt":
						Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0);
						break;
					case "platform":
						Application.platform = Enum.Parse<RuntimePlatform>(arg);
						break;
					// Only escape is accepted, and it stays down until the end of the next frame.
					case "key" when arg == "escape":
						Input.keyDown = KeyCode.Escape;
						break;
					// A name that matches no active object with a tk2dButton falls through to the
					// usage line.
					case "press" when Find<tk2dButton>(arg):
						Find<tk2dButton>(arg).Press();
						break;
					case "show":
						Show();
						break;
					case "":
						break;
					default:
						Console.WriteLine(Usage);
						break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
			{
				// Bad numbers and unknown platform names land here and only print the usage line.
				Console.WriteLine(Usage);
			}
		}
	}

	private static T Find<T>(string name) where T : Component
	{
		// FirstOrDefault(c => c) uses Object's bool conversion, skipping objects that lack the
		// component or whose component was destroyed.
		return Host.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
	}

	private static void Show()
	{
		Player player = Find<Player>("Player");
		tk2dSprite countdown = Find<tk2dSprite>("Countdown");
		// Shows whichever task text matches star mode.
		tk2dTextMesh task = Find<tk2dTextMesh>(Player.starTasks ? "TaskStar" : "Task");
		Console.WriteLine($"level: {Host.level}  time scale: {Time.timeScale}  seconds left: {(int)Timer.theTimer}  points: {Player.count}");
		Console.WriteLine($"task: {task?.text}  bonus text: {Find<tk2dTextMesh>("BonusText")?.text}  countdown: {(countdown ? countdown.spriteName : "none")}");
		Console.WriteLine($"background: {Find<tk2dSpriteFromTexture>("Background")?.built?.name}  wind: {GameLevel.wind ?? "calm"} ({GameLevel.windForce})  particles:"
			+ string.Concat(Host.objects.Select(g => g.GetComponent<ParticleSystem>()).Where(s => s && s.emissionRate > 0).Select(s => " " + s.name)));
		if (player)
			Console.WriteLine($"player: x {player.transform.position.x}  animation {player.GetComponent<tk2dSpriteAnimator>().current}");
		foreach (BallController ball in Host.objects.Select(g => g.GetComponent<BallController>()).Where(b => b && b.gameObject.activeInHierarchy))
			Console.WriteLine($"ball: {ball.Type} at {ball.transform.position} velocity {ball.rigidbody.velocity}");
		foreach (GameObject g in Host.objects.Where(g => g.tag == "Bonus" && g.activeInHierarchy))
			Console.WriteLine($"bonus: {g.name} at {g.transform.position}");
		// Popups are found by the "(Clone)" suffix that Host.Clone gives them, whether active or
		// not.
		foreach (GameObject g in Host.objects.Where(g => g.name.EndsWith("Popup(Clone)")))
			Console.WriteLine("popup: " + g.name);
		// Lists the size of each banner marked shown.
		Console.WriteLine("banners:" + string.Concat(new[] { PluginManager.bannerView, PluginManager.bannerViewIABBanner, PluginManager.bannerViewSmart }
			.Where(b => b.shown).Select(b => " " + b.size)));
	}
}
