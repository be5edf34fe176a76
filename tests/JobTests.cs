/*
 * Checks one gameplay job per test on the loaded Game scene: countdown and HUD, weather and wind,
 * player movement, kicks, respawn, tasks, each bonus, pause and level completion. Every test
 * starts with Play.Load, which resets the shared static fields and reloads the scene with random
 * seed 1, so the expected numbers depend on that seed and on Play.Run stepping 50 frames a second.
 * The game keeps much of its state in static fields such as Player.count, GameLevel.wind and
 * Time.timeScale, and the tests read and set those directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, on the Game scene as the example builds it.
public class JobTests
{
	[Fact]
	public void LevelStartCountsDownThenShowsTheHud()
	{
		// The countdown is skipped so the test can watch each second of it, and console text is
		// captured only during the load, so the music message must come from scene start.
		string output = Play.Output(() => Play.Load("Town", false));
		Assert.Null(GameObject.FindGameObjectWithTag("Ball"));
		Assert.False(Play.Get<Timer>("Time").gameObject.activeSelf);
		// The countdown sprite steps start_2, start_1, start one second apart, and at four seconds
		// it is removed while the ball and timer appear.
		Play.Run(1);
		Assert.Contains("audio: plays music", output);
		Assert.Equal("Town", Play.Get<tk2dSpriteFromTexture>("Background").built.name);
		Assert.True(PluginManager.bannerView.shown);
		Assert.Equal("start_2", Play.Get<tk2dSprite>("Countdown").spriteName);
		Play.Run(1);
		Assert.Equal("start_1", Play.Get<tk2dSprite>("Countdown").spriteName);
		Play.Run(1);
		Assert.Equal("start", Play.Get<tk2dSprite>("Countdown").spriteName);
		Play.Run(1);
		Assert.Null(Play.Get<tk2dSprite>("Countdown"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("Ball"));
		Assert.True(Play.Get<Timer>("Time").gameObject.activeInHierarchy);
		Play.Run(1);
		// Compared to one decimal place.
		Assert.Equal(-502, Play.Get<tk2dTextMesh>("Points").transform.position.x, 1);
	}

	[Fact]
	public void WeatherCyclesWithItsParticlesAndWind()
	{
		Play.Load();
		Play.Run(0.1f);
		// A timer of 1000 seconds keeps the level from ending within the 30000 frames (600
		// seconds) the loop may run.
		Timer.theTimer = 1000;
		// Maps each wind value to the particle object it drives and the emission rate that object
		// must show.
		var weather = new Dictionary<string, (string, float)> { ["left"] = ("listLeft", 10), ["right"] = ("listRight", 10), ["rain"] = ("Rain", 60), ["snow"] = ("Snow", 50) };
		var seen = new HashSet<string>();
		string last = null;
		// Stops once calm, left, right, rain and snow have all been seen, which is five states.
		for (int i = 0; i < 30000 && seen.Count < 5; i++)
		{
			Host.Frame();
			// Checks run only on frames where the wind value changed.
			if (GameLevel.wind == last)
				continue;
			last = GameLevel.wind;
			seen.Add(last ?? "calm");
			// InRange is inclusive, so every new force must lie in 8 to 17.
			Assert.InRange(GameLevel.windForce, 8, 17);
			if (last != null)
				Assert.Equal(weather[last].Item2, Play.Get<ParticleSystem>(weather[last].Item1).emissionRate);
			// The EastWind clone exists only under left wind and the WestWind clone only under
			// right wind.
			Assert.Equal(last == "left", GameObject.Find("EastWind(Clone)") != null);
			Assert.Equal(last == "right", GameObject.Find("WestWind(Clone)") != null);
		}
		Assert.Equal(5, seen.Count);
	}

	[Fact]
	public void WindPushesABallByItsForceWithALift()
	{
		GameLevel level = Play.Load();
		GameLevel.wind = "left";
		GameLevel.windForce = 10;
		Play.Run(0.02f);
		// Zeroing the velocity means the next single frame shows only that frame's wind push and
		// fall.
		level.ball.rigidbody.velocity = Vector3.zero;
		Play.Run(0.02f);
		Assert.Equal(2, level.ball.rigidbody.velocity.x, 3);
		Assert.Equal(-9.4, level.ball.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void PlayerMovesWithTheKeyboardWithinTheField()
	{
		Play.Load();
		Transform player = Play.Get<Player>("Player").transform;
		tk2dSpriteAnimator animator = Play.Get<tk2dSpriteAnimator>("Player");
		// At full axis one frame moves the player 50 units, and a further second stops it at 500,
		// the right edge.
		Input.horizontal = 1;
		Play.Run(0.02f);
		Assert.Equal(50, player.position.x);
		Assert.Equal("RightGo", animator.current);
		Play.Run(1);
		Assert.Equal(500, player.position.x);
		// Half axis for one frame moves 25, to 475, the start of the snow check below.
		Input.horizontal = -0.5f;
		Play.Run(0.02f);
		Assert.Equal("LeftGo", animator.current);
		Input.horizontal = 0;
		Play.Run(0.6f);
		Assert.Equal("Stay", animator.current);
		// In snow, two frames at full left move the player only 0.36 in total.
		GameLevel.wind = "snow";
		Input.horizontal = -1;
		Play.Run(0.04f);
		Assert.Equal(475 - 0.36f, player.position.x, 3);
	}

	[Fact]
	public void PhonesMoveThePlayerByTiltPastTheDeadZone()
	{
		Play.Load();
		Transform player = Play.Get<Player>("Player").transform;
		// On Android the keyboard axis is ignored, so the player stays at 0 while the tilt is
		// 0.09.
		Application.platform = RuntimePlatform.Android;
		Input.horizontal = 1;
		Input.acceleration = new Vector3(0.09f, 0);
		Play.Run(0.02f);
		Assert.Equal(0, player.position.x);
		// A tilt of -0.5 moves the player 25 units left in one frame.
		Input.acceleration = new Vector3(-0.5f, 0);
		Play.Run(0.02f);
		Assert.Equal(-25, player.position.x);
		// In snow the player keeps sliding with no tilt, adding -24.88 in one frame.
		GameLevel.wind = "snow";
		Input.acceleration = Vector3.zero;
		Play.Run(0.02f);
		Assert.Equal(-25 - 24.88f, player.position.x, 3);
	}

	[Fact]
	public void ATapKicksTheBallOffTheHeadAndScores()
	{
		Rigidbody ball = Play.Load().ball.rigidbody;
		string output = Play.Output(() =>
		{
			// Taps every frame until the ball moves up, for at most 200 frames (4 seconds).
			for (int i = 0; i < 200 && ball.velocity.y <= 0; i++)
				Play.Run(0.02f, true);
		});
		Assert.Equal(400, ball.velocity.y);
		Assert.Equal(1, Player.count);
		Assert.Equal("1", Play.Get<tk2dTextMesh>("Points").text);
		Assert.Equal("Head", Play.Get<tk2dSpriteAnimator>("Player").current);
		Assert.Contains("audio: plays tap", output);
	}

	[Fact]
	public void TheLastBallRespawnsAtTheTopAndItsShadowFollows()
	{
		GameLevel level = Play.Load();
		Transform ball = level.ball.transform, shadow = Play.Get<BallShadow>("Shadow(Clone)").transform;
		// Puts the ball in the air at x 100 so the shadow has a position to follow.
		ball.position = new Vector3(100, 300, -100);
		Play.Run(1);
		Assert.Equal(100, shadow.position.x);
		Assert.True(shadow.localScale.x > 1);
		// Waits, for at most 300 frames, until the ball falls out and reappears near the top.
		for (int i = 0; i < 300 && ball.position.y < 390; i++)
			Play.Run(0.02f);
		Assert.Equal(new Vector3(0, 400, -100), ball.position);
		Assert.Equal(0, shadow.localScale.x);
		// The respawned ball is the same object, not a new one.
		Assert.Same(level.ball, ball.gameObject);
	}

	[Fact]
	public void AFinishedTaskRewardsPointsAndSetsANewOne()
	{
		Play.Load();
		tk2dTextMesh task = Play.Get<tk2dTextMesh>("Task");
		int needed = Finish(task);
		// Each touch adds one point and the finished task adds 10.
		Assert.Equal(needed + 10, Player.count);
		// The new task's progress starts at 0.
		Assert.Contains(" 0/", task.text);
	}

	[Fact]
	public void TheStarTaskEndsStarModeAndBringsTheNormalTasksBack()
	{
		Play.Load();
		// Catching the star bonus swaps the normal task for the star task.
		Play.Catch("StarTsk");
		Play.Run(0.02f);
		tk2dTextMesh star = Play.Get<tk2dTextMesh>("TaskStar"), task = Play.Get<tk2dTextMesh>("Task");
		Assert.Equal("Super Game!", Play.Get<tk2dTextMesh>("BonusText").text);
		Assert.True(star.gameObject.activeSelf);
		Assert.False(task.gameObject.activeSelf);
		int needed = Finish(star);
		Assert.False(Player.starTasks);
		// The star task rewards 50 on top of its touches.
		Assert.Equal(needed + 50, Player.count);
		Assert.True(task.gameObject.activeSelf);
		Assert.False(star.gameObject.activeSelf);
	}

	// Touches the ball with the body part that the task asks for, as the tamping scripts tell the player.
	private static int Finish(tk2dTextMesh task)
	{
		// Splitting on space and slash turns "head 0/3" into head, 0 and 3, so words[0] names the
		// body part and words[2] the count needed.
		string[] words = task.text.Split(' ', '/');
		var messages = new Dictionary<string, string> { ["head"] = "Head", ["foot_left"] = "LeftLeg", ["foot_right"] = "RightLeg" };
		for (int i = int.Parse(words[2]); i > 0; i--)
		{
			Play.Get<Player>("Player").SendMessage(messages[words[0]]);
			// 0.4 seconds between touches lets each one count separately.
			Play.Run(0.4f);
		}
		return int.Parse(words[2]);
	}

	[Fact]
	public void BonusesDropFromTheTopAndActWhenCaught()
	{
		// Without the countdown, the drop times below are measured from scene start.
		Play.Load(countdown: false);
		Play.Run(9.9f);
		Assert.DoesNotContain(Host.objects, g => g.tag == "Bonus");
		// No bonus exists by 9.9 seconds and exactly one exists by 10.1 seconds, dropped between y
		// 550 and 600.
		Play.Run(0.2f);
		GameObject bonus = Host.objects.Single(g => g.tag == "Bonus");
		Assert.InRange(bonus.transform.position.y, 550, 600);
		// Puts the player under the bonus so it lands on him within the next four seconds.
		Play.Get<Player>("Player").transform.position = new Vector3(bonus.transform.position.x, -200);
		string output = Play.Output(() => Play.Run(4));
		Assert.False(bonus.collider.enabled);
		Assert.Contains("audio: plays pickup", output);
		Assert.NotNull(GameObject.Find("flare 32(Clone)"));
		Assert.Equal(bonus.GetComponent<Bonus>().TextOnActivate, Play.Get<tk2dTextMesh>("BonusText").text);
		// Eight seconds later the caught bonus object is gone.
		Play.Run(8);
		Assert.False(bonus);
	}

	[Fact]
	public void SpeedBonusMakesThePlayerFasterWhileItLasts()
	{
		Play.Load();
		Play.Catch("AccelerationBonus");
		Assert.Equal(60, Play.Get<Player>("Player").speed);
		// Player speed is 60 during the bonus and back to 50 after 8.1 seconds.
		Play.Run(8.1f);
		Assert.Equal(50, Play.Get<Player>("Player").speed);
	}

	[Fact]
	public void DoubleScoreCountsPointsTwiceWhileItLasts()
	{
		Play.Load();
		Play.Catch("DoubleScoresBonus");
		// One head touch scores 2 while the bonus lasts.
		Play.Get<Player>("Player").SendMessage("Head");
		Assert.Equal(2, Player.count);
		Play.Run(8.1f);
		Assert.Equal(1, GameLevel.PointsRate);
	}

	[Fact]
	public void SlowTimeRunsTheGameAtThreeQuartersWhileItLasts()
	{
		Play.Load();
		Play.Catch("SlowTimeBonus");
		Assert.Equal(0.75f, Time.timeScale);
		// Eleven seconds outlast the slow time, so the scale returns to 1.
		Play.Run(11);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TimeBonusesAddSecondsToTheLevel()
	{
		Play.Load();
		foreach (var (bonus, seconds) in new[] { ("TimeBonus", 10), ("BonusTime", 20) })
		{
			float before = Timer.theTimer;
			int frame = Host.frameCount;
			Play.Catch(bonus);
			// Each frame spent in Catch takes 0.02 seconds off the timer, so ten frames make the
			// expected value before + seconds - 0.2, compared to two decimal places.
			Assert.Equal(before + seconds - (Host.frameCount - frame) * 0.02f, Timer.theTimer, 2);
		}
	}

	[Fact]
	public void StarBonusStartsStarMode()
	{
		Play.Load();
		Play.Catch("StarTaskBonus");
		Assert.True(Player.starTasks);
	}

	[Fact]
	public void MoreBallsJoinBesideTheLevelsBall()
	{
		GameLevel level = Play.Load();
		Vector3 at = level.ball.transform.position;
		Play.Catch("MultiplyBallBonus");
		Assert.Equal(3, level.ballsList.Count);
		// The two new balls sit 100 units either side of the level's ball.
		Assert.Equal(new[] { -100f, 0, 100 }, level.ballsList.Select(b => b.transform.position.x - level.ball.transform.position.x).OrderBy(x => x));
		Assert.Equal(3, Play.Balls().Length);
	}

	[Fact]
	public void BallMaterialChangesEveryBallUntilTheBonusEndsAndIceFreezesBonuses()
	{
		GameLevel level = Play.Load();
		Play.Catch("IceBallBonus");
		// After six frames the only ball is ice, is still the level's ball and falls faster than
		// 100 units a second.
		Play.Run(0.12f);
		BallController ball = Play.Balls().Single();
		Assert.Equal(BallType.Ice, ball.Type);
		Assert.Same(level.ball, ball.gameObject);
		Assert.True(ball.rigidbody.velocity.y < -100);
		GameObject bonus = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Bonuses/TimeBonus"));
		Play.Run(0.02f);
		// Touching the new bonus with the ice ball freezes it.
		ball.transform.position = bonus.transform.position;
		Play.Run(0.04f);
		float y = bonus.transform.position.y;
		Play.Run(1.5f);
		// The bonus is held still for 1.5 seconds and falls again within the next second.
		Assert.Equal(y, bonus.transform.position.y);
		Play.Run(1);
		Assert.True(bonus.transform.position.y < y);
		Play.Run(6);
		// Six more seconds end the ice ball bonus, and the ball turns normal again.
		Assert.Equal(BallType.Normal, Play.Balls().Single().Type);
	}

	[Fact]
	public void AdBonusShowsAnInterstitialAndTheGameGoesOn()
	{
		Play.Load();
		string output = Play.Output(() => Play.Catch("ADSBonus"));
		// The ad opens and closes within the catch, so play goes on at full time scale.
		Assert.Contains("ads: interstitial at Game shown and closed", output);
		Assert.Equal("Get points by click on ADS", Play.Get<tk2dTextMesh>("BonusText").text);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesTheGameUntilResumedOrLeft()
	{
		Play.Load();
		// Two presses within one frame must still leave a single popup.
		Play.Get<tk2dButton>("PauseButton").Press();
		Play.Get<tk2dButton>("PauseButton").Press();
		Play.Run(0.04f);
		Assert.Single(Host.objects, g => g.name == "PausePopup(Clone)");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Player.gameInPause);
		Assert.True(PluginManager.bannerViewSmart.shown);
		Play.Get<tk2dButton>("resume").Press();
		Play.Run(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain(Host.objects, g => g.name == "PausePopup(Clone)");
		// Escape pauses the game, and a second Escape while paused leaves for the main menu, which
		// resets the pause and time scale.
		Input.keyDown = KeyCode.Escape;
		Play.Run(0.04f);
		Assert.Equal(0, Time.timeScale);
		Input.keyDown = KeyCode.Escape;
		Play.Run(0.02f);
		Assert.Equal("Main Menu", Host.level);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Player.gameInPause);
		Play.Load();
		// The main button of the pause popup leaves the same way.
		Play.Get<tk2dButton>("PauseButton").Press();
		Play.Run(0.04f);
		Play.Get<tk2dButton>("main").Press();
		Play.Run(0.02f);
		Assert.Equal("Main Menu", Host.level);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Player.gameInPause);
	}

	[Fact]
	public void TheLevelCompletesOnceWhenTheTimeRunsOut()
	{
		Play.Load();
		string output = Play.Output(() => Complete(1));
		Assert.Single(Host.objects, g => g.name == "CompletePopup(Clone)");
		// Only one leaderboard line is printed, so the level completes only once.
		Assert.Single(output.Split('\n'), line => line.StartsWith("leaderboard: 1 submitted"));
		Assert.Equal("1", Play.Get<tk2dTextMesh>("points").text);
		Assert.Contains("facebook: posted \"I scored 1 points!\"", Play.Output(() => Play.Get<tk2dButton>("facebook").Press()));
		GameLevel level = Play.Get<GameLevel>("Level");
		// Next reloads the level: the old GameLevel is destroyed and a new one exists.
		Play.Get<tk2dButton>("next").Press();
		Play.Run(0.02f);
		Assert.False(level);
		Assert.NotNull(Play.Get<GameLevel>("Level"));
		// Four seconds cover the new level's countdown before it is completed again.
		Play.Run(4);
		Complete(0);
		Play.Get<tk2dButton>("main").Press();
		Play.Run(0.02f);
		Assert.Equal("Main Menu", Host.level);
	}

	private static void Complete(int touches)
	{
		// A tenth of a second, then the touches, then 0.5 seconds left on the timer, which two
		// more seconds let run out.
		Play.Run(0.1f);
		for (int i = 0; i < touches; i++)
			Play.Get<Player>("Player").SendMessage("Head");
		Timer.theTimer = 0.5f;
		Play.Run(2);
	}
}
