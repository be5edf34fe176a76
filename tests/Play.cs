/*
 * Helpers that drive the Game scene frame by frame for the tests. Load resets the static fields
 * the game shares between scenes, fixes the random seed, builds the scene and by default plays out
 * the countdown; Run, Catch and the raw Host.Frame calls then advance it. Tests run one at a time
 * because all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the Game scene that the example builds, frame by frame, with a fixed seed.
static class Play
{
	public static GameLevel Load(string location = "Lower park", bool countdown = true)
	{
		// These statics outlive a scene, so each test resets them before loading.
		Player.gameInPause = false;
		GameLevel.PointsRate = 1;
		GameLevel.wind = null;
		Utils.reclameNow = false;
		Input.horizontal = 0;
		Input.acceleration = Vector3.zero;
		Application.platform = RuntimePlatform.WindowsEditor;
		Utils.currentLocation = location;
		UnityEngine.Random.seed = 1;
		GameScene.Register();
		Host.Load("Game");
		// 4.02 seconds is 201 frames, just past the countdown.
		if (countdown)
			Run(4.02f);
		return Get<GameLevel>("Level");
	}

	public static void Run(float seconds, bool tap = false)
	{
		// Rounds to whole frames: 0.02 gives 1 frame and 0.6 gives 30.
		for (int i = (int)Math.Round(seconds * 50); i > 0; i--)
		{
			Input.mouseUp = tap;
			Host.Frame();
		}
	}

	public static T Get<T>(string name) where T : Component
	{
		// Takes the first object with that name that has a T, skipping same-named objects without
		// one.
		return Host.objects.Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
	}

	public static GameObject Spawn(string path, float x, float y)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), new Vector3(x, y, -100), Quaternion.identity);
	}

	// A bonus as BonusManager drops it, caught by the player standing under it.
	public static GameObject Catch(string name)
	{
		GameObject bonus = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bonuses/" + name), Vector3.zero, Quaternion.identity);
		// One frame lets the bonus take its drop position before the player is put under it.
		Run(0.02f);
		Get<Player>("Player").transform.position = new Vector3(bonus.transform.position.x, -200);
		// Waits up to 300 frames until the bonus is caught, which disables its collider, or
		// destroyed.
		for (int i = 0; i < 300 && bonus && bonus.collider.enabled; i++)
			Host.Frame();
		return bonus;
	}

	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// The console is restored even when the action throws.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static BallController[] Balls()
	{
		return Host.objects.Select(g => g.GetComponent<BallController>()).Where(b => b).ToArray();
	}
}
