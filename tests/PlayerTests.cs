/*
 * Drives a PlatformControllerPhysics player one frame at a time with held keys and axes, then
 * checks its velocity, position, facing, parent, animator state and events. Each test calls Player
 * to build a ground and a settled player, adds Box colliders for walls, ladders or platforms, and
 * uses Run to hold keys for some frames. A Run with no keys between two presses makes the next
 * Jump a fresh press.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	PlatformControllerPhysics p;
	Animator anim;
	/// <summary>
	/// Handlers can add different weights, so one number holds two counts: 102 means two jump
	/// starts plus one landing worth 100. In the wall test it holds the wall-jump argument instead.
	/// </summary>
	int events;

	float X { get { return p.transform.position.x; } }
	float Y { get { return p.transform.position.y; } }

	/// <summary>A 1x1 player at x, y (its middle), settled, over a wide ground whose top is at 0; one-way platforms on layer 8.</summary>
	void Player(float x = 0, float y = 0.5f)
	{
		// The ground is centred at y -0.5 with height 1, so its top is at 0 and the player's
		// middle rests at 0.5, the standing Y the tests expect.
		Box(0, -0.5f, 40, 1);
		p = new GameObject("player").AddComponent<PlatformControllerPhysics>();
		anim = p.gameObject.AddComponent<Animator>();
		p.transform.position = new Vector3(x, y, 0);
		p.GetComponent<CharacterController2D>().oneWayPlatformMask = 1 << 8;
		Frames(2);
	}

	/// <summary>
	/// With no offset the collider is centred on x, y, so Box(1.5f, 5, 1, 10) spans x 1 to 2 and y
	/// 0 to 10.
	/// </summary>
	static BoxCollider2D Box(float x, float y, float w, float h, int layer = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(tag) { layer = layer, tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		return box;
	}

	static void Run(int frames, params string[] keys)
	{
		Host.Hold(keys);
		Frames(frames);
	}

	[Fact]
	public void WalkingMovesAtWalkSpeedFacingTheWay()
	{
		Player();
		Run(30, "Right");
		Assert.Equal(4f, p.Velocity.x, 1);
		Assert.Equal(1, p.FACING_DIR);
		Run(60, "Left");
		Assert.Equal(-4f, p.Velocity.x, 1);
		Assert.Equal(-1, p.transform.localScale.x);
		Assert.Equal(0.5f, Y, 3);
	}

	[Fact]
	public void RunningGoesAtRunSpeed()
	{
		Player();
		Run(40, "Right", "Run");
		Assert.Equal(8f, p.Velocity.x, 1);
	}

	[Fact]
	public void AJumpLeavesTheGroundAndAirJumpsStopAtMaxJumps()
	{
		Player();
		p.OnStartJump += () => events++;
		p.OnHitGround += () => events += 100;
		// Holding Jump for 20 frames starts only one jump, so a held key does not repeat it.
		Run(20, "Jump");
		Assert.True(Y > 2);
		Assert.Equal(1, events);
		// Only one of these two air presses raises OnStartJump, which leaves the count at 2.
		Run(1);
		Run(1, "Jump");
		Run(1);
		Run(1, "Jump");
		Assert.Equal(2, events);
		Run(300);
		Assert.True(p.OnGround);
		Assert.Equal(102, events);
	}

	[Fact]
	public void TheLedgeJumpComesAfterTheGraceWindowAndIsTheLast()
	{
		Player(0, 5);
		p.OnStartJumpInAir += () => events++;
		// The player starts at y 5 and falls for two frames in Player plus these eight, so this
		// press comes after the grace window and is expected to log the caso extra line.
		Run(8);
		Run(1, "Jump");
		Assert.True(p.Velocity.y > 10);
		Assert.Contains("caso extra", log.ToString());
		Run(1);
		Run(1, "Jump");
		Assert.Equal(1, events);
	}

	[Fact]
	public void TheWallSlowsTheFallAndAWallJumpPushesAway()
	{
		Player(0, 3);
		Box(1.5f, 5, 1, 10);
		p.OnWallJumpAction += dir => events = dir;
		Run(25, "Right");
		Assert.Equal("Sliding", anim.lastPlayed);
		Assert.True(p.Velocity.y > -6);
		Run(2, "Right", "Jump");
		// The handler stores its argument, which is expected to be 1 while the push sends the
		// player left at -14.
		Assert.Equal(-14f, p.Velocity.x, 1);
		Assert.True(p.Velocity.y > 10);
		Assert.Equal(1, events);
	}

	[Fact]
	public void UpEntersTheLadderTheVerticalAxisClimbsAndJumpLeaves()
	{
		Player();
		Box(0.3f, 3, 1, 6, 0, "PlatformLadder").isTrigger = true;
		p.OnExitLadder += () => events++;
		p.StairClimbSpeed = 2f;
		Run(2, "Up");
		Assert.Equal("Stair", anim.lastPlayed);
		Host.SetAxis("Vertical", 1);
		// Axis 1 at speed 2 for 30 frames, half a second, climbs 1 unit from 0.5 to 1.5, and X is
		// expected to snap to the ladder's 0.3.
		Run(30);
		Assert.Equal(1.5f, Y, 1);
		Assert.Equal(0.3f, X, 2);
		Run(1, "Jump");
		Assert.Equal(1, events);
		Assert.True(p.Velocity.y > 12);
	}

	[Fact]
	public void TheClimbIsTheAxisTimesStairClimbSpeedASecondAtAnyFrameRate()
	{
		foreach (float step in new[] { 1f / 30f, 1f / 60f })
		{
			Host.Clear();
			Player();
			Box(0.3f, 3, 1, 6, 0, "PlatformLadder").isTrigger = true;
			p.StairClimbSpeed = 4f;
			Host.SetAxis("Vertical", 0.5f);
			Host.Hold("Up");
			Frames(2, step);
			float start = Y;
			// Axis 0.5 times speed 4 gives 2 units over one second, taken as 30 steps of 1/30 or
			// 60 steps of 1/60.
			Frames((int)Mathf.Round(1f / step), step);
			Assert.Equal(2f, Y - start, 2);
		}
	}

	[Fact]
	public void UpDoesNotClimbOnceThePlayerLeftTheLadder()
	{
		Player();
		Box(0.3f, 3, 1, 6, 0, "PlatformLadder").isTrigger = true;
		// Walking right for 40 frames takes the player off the ladder, which spans x -0.2 to 0.8.
		Run(40, "Right");
		Run(2, "Up");
		Assert.Equal("Idle", anim.lastPlayed);
	}

	[Fact]
	public void AMovingPlatformUnderThePlayerBecomesItsParentUntilItStandsElsewhere()
	{
		Player(0, 3);
		// The lift is 2 wide on layer 8 with its top at 2.1. Walking right for 60 frames leaves it
		// and lands on the ground, which clears the parent.
		BoxCollider2D lift = Box(0, 2, 2, 0.2f, 8, "PlatformMovingPlatform");
		Run(30);
		Assert.Same(lift.transform, p.transform.parent);
		Run(60, "Right");
		Assert.Null(p.transform.parent);
	}

	[Fact]
	public void DownAndJumpDropThroughAOneWayPlatform()
	{
		Player(0, 3);
		Box(0, 2, 4, 0.2f, 8);
		Run(30);
		// 2.6 is the platform top of 2.1 plus the player's half height of 0.5.
		Assert.Equal(2.6f, Y, 3);
		Run(1, "Down", "Jump");
		Assert.Equal("Fall", anim.lastPlayed);
		Run(30, "Down", "Jump");
		Assert.Equal(0.5f, Y, 3);
	}

	[Fact]
	public void ADoubleTapOrTheDashActionDashes()
	{
		Player();
		p.OnDashStart += () => events++;
		// Right, two frames released, then Right again makes the double tap.
		Run(2, "Right");
		Run(2);
		Run(40, "Right");
		Assert.Equal(10f, p.Velocity.x, 1);
		Assert.Equal("Dash", anim.lastPlayed);
		Run(20);
		Run(40, "Dash", "Right");
		Assert.Equal(10f, p.Velocity.x, 1);
		Run(40, "Right");
		Assert.Equal(4f, p.Velocity.x, 1);
		Assert.Equal(2, events);
	}

	[Fact]
	public void CrouchingStopsThePlayer()
	{
		Player();
		p.OnCrouch += () => events++;
		Run(30, "Down", "Right");
		Assert.True(p.isCrouched);
		Assert.Equal(0f, X, 2);
		// OnCrouch is expected once per frame while crouched, so 30 frames give 30.
		Assert.Equal(30, events);
	}

	[Fact]
	public void BusMessagesFreezeAndUnfreezeThePlayer()
	{
		Player();
		foreach (string[] pair in new[] { new[] { "TravaControle", "DestravaControle" }, new[] { "FreezePlayer", "UnfreezePlayer" } })
		{
			float x = X;
			BaseBehavior.MySendMessage(pair[0], null, null);
			Run(10, "Right");
			Assert.Equal(x, X);
			BaseBehavior.MySendMessage(pair[1], null, null);
			Run(10, "Right");
			Assert.True(X > x + 0.2f);
		}
	}

	[Fact]
	public void SetControlsRenamesTheActions()
	{
		Player();
		p.SetControls(new PlayerControlsConfig { Right = "D", Jump = "W" });
		Run(10, "Right", "Jump");
		Assert.Equal(0f, X);
		Assert.Equal(0.5f, Y);
		Run(10, "D", "W");
		Assert.True(X > 0.2f && Y > 1);
	}

	[Fact]
	public void LateUpdatePlaysTheStateOfTheFrame()
	{
		Player();
		string[][] keys = { new string[0], new[] { "Right" }, new[] { "Right", "Run" }, new[] { "Down" }, new[] { "Jump" } };
		string[] states = { "Idle", "Walk", "Run", "Crouch", "Jump" };
		for (int i = 0; i < keys.Length; i++)
		{
			Run(2, keys[i]);
			Assert.Equal(states[i], anim.lastPlayed);
		}
	}
}
