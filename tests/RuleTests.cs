/*
 * Checks the rules the gameplay jobs rest on: background fallback, kick strength per ball type,
 * ice balls under wind, losing an extra ball, glass ball respawns and bonus drop order. Each test
 * loads the scene through Play, so results depend on its fixed seed and frame rate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void AnUnknownLocationGetsTheFirstBackground()
	{
		// "Moon" is not a known location, so the background falls back to Lower park.
		Play.Load("Moon", false);
		Play.Run(0.02f);
		Assert.Equal("Lower park", Play.Get<tk2dSpriteFromTexture>("Background").built.name);
	}

	[Theory]
	[InlineData("StoneBall", -70, -260, -144, 320)]
	[InlineData("IronBall", -70, -260, -192, 430)]
	[InlineData("IceBall", -70, -260, 240, 540)]
	[InlineData("IronBall", 0, -110, 0, -20)]
	public void KicksFollowTheBallType(string ball, float x, float y, float sideways, float up)
	{
		Play.Load(countdown: false);
		Rigidbody body = Play.Spawn("Prefabs/Balls/" + ball, x, y).rigidbody;
		// One frame to settle, one tap frame, then one frame for the kick to show.
		Play.Run(0.02f);
		Play.Run(0.02f, true);
		Play.Run(0.02f);
		Assert.Equal(sideways, body.velocity.x, 2);
		Assert.Equal(up, body.velocity.y, 2);
	}

	[Fact]
	public void IceBallsArePushedByTheReversedWindAndLeaveItAsItIs()
	{
		Play.Load();
		// Ice balls on both sides of the field get the same push.
		Rigidbody a = Play.Spawn("Prefabs/Balls/IceBall", -300, 200).rigidbody, b = Play.Spawn("Prefabs/Balls/IceBall", 300, 200).rigidbody;
		GameLevel.wind = "left";
		GameLevel.windForce = 10;
		Play.Run(0.02f);
		a.velocity = b.velocity = Vector3.zero;
		Play.Run(0.02f);
		Assert.Equal(10, GameLevel.windForce);
		// Left wind of force 10 gives each ice ball x velocity -2, the reverse of a normal ball's
		// +2, and the force itself is left at 10.
		Assert.Equal(-2, a.velocity.x, 3);
		Assert.Equal(-2, b.velocity.x, 3);
	}

	[Fact]
	public void ALostExtraBallIsRemovedAndTheCurrentBallHandedOn()
	{
		GameLevel level = Play.Load();
		// Spawned below the field, the extra ball is lost within 2.5 seconds.
		GameObject extra = Play.Spawn("Prefabs/Balls/Ball", 300, -400);
		level.ballsList.Add(extra.GetComponent<BallController>());
		level.ball = extra;
		Play.Run(2.5f);
		Assert.False(extra);
		Assert.Single(level.ballsList);
		Assert.Same(level.ballsList[0].gameObject, level.ball);
	}

	[Fact]
	public void AGlassBallTurnsNormalOnItsThirdRespawnAndDropsAStar()
	{
		GameLevel level = Play.Load();
		level.ballsList[0].StartCoroutine("ChangeBall", BallType.Glass);
		// After 10.5 seconds the ball is still glass, the turn to normal comes within the next
		// second, and a star bonus drops with it.
		string output = Play.Output(() => Play.Run(10.5f));
		Assert.Equal(BallType.Glass, Play.Balls().Single().Type);
		output = Play.Output(() => Play.Run(1));
		Assert.Contains("Create Bonus From Glass", output);
		Play.Run(0.2f);
		Assert.Equal(BallType.Normal, Play.Balls().Single().Type);
		Assert.Contains(Host.objects, g => g.name == "StarTaskBonus(Clone)");
	}

	[Fact]
	public void NoBonusDropsTwiceInARow()
	{
		Play.Load();
		// A large timer keeps the level running through all 10000 frames.
		Timer.theTimer = 10000;
		var seen = new HashSet<GameObject>();
		var names = new List<string>();
		for (int i = 0; i < 10000; i++)
		{
			Host.Frame();
			// HashSet.Add records each bonus object only once, on the first frame it appears.
			foreach (GameObject bonus in Host.objects.Where(g => g.tag == "Bonus" && seen.Add(g)).ToList())
				names.Add(bonus.name);
		}
		Assert.True(names.Count > 10);
		for (int i = 1; i < names.Count; i++)
			Assert.NotEqual(names[i - 1], names[i]);
	}
}
