using StandIn;
using UnityEngine;
using Xunit;

public class PlatformTests : Scene
{
	PlataformaMove mover;
	DPEntity plat;

	/// <summary>
	/// A 32x8 lift at 0, 32 going 40 pixels up and back, built as a level builds it (a box
	/// tagged "PlatformMovingPlatform" on the one-way platform layer), and the example's player with
	/// its feet at x, y.
	/// </summary>
	DPEntity Scene(float x, float y)
	{
		plat = Entity("plat", 0, 32, 32, 8);
		plat.gameObject.AddComponent<Animator>();
		plat.gameObject.layer = 8;
		plat.tag = "PlatformMovingPlatform";
		BoxCollider2D lift = plat.gameObject.AddComponent<BoxCollider2D>();
		lift.size = new Vector2(32, 8);
		lift.offset = new Vector2(16, 4);
		mover = plat.gameObject.AddComponent<PlataformaMove>();
		mover.pontoA = new Vector3(0, 40, 0);
		mover.endState2 = PlataformaMove.PlatformState.Stopped;
		DPEntity player = Program.Player(x, y);
		player.GetComponent<CharacterController2D>().oneWayPlatformMask = 1 << 8;
		return player;
	}

	[Fact]
	public void TheLiftCarriesItsRiderUpAndBackAndLetsGoWhenItJumps()
	{
		DPEntity player = Scene(16, 42);
		bool ended = false;
		mover.OnEnd += () => ended = true;
		float top = 0;
		Frames(10);
		for (int i = 0; i < 400 && !ended; i++)
		{
			Frames(1);
			top = System.Math.Max(top, plat.y);
			Assert.InRange(player.bottom - plat.y - 8, -0.4f, 1f);
		}
		Assert.True(ended);
		Assert.InRange(top, 70, 72);
		Assert.InRange(plat.y, 32, 34);
		Assert.Same(plat.transform, player.transform.parent);
		Host.Hold("Jump");
		Frames(5);
		Assert.Null(player.transform.parent);
		Assert.True(player.bottom > plat.y + 9);
	}

	[Fact]
	public void APlayerBelowThePlatformIsNotCarried()
	{
		DPEntity player = Scene(16, 28);
		player.GetComponent<PlatformControllerPhysics>().useGravity = false;
		Frames(200);
		Assert.Null(player.transform.parent);
		Assert.Equal(28, player.y);
	}
}
