using StandIn;
using UnityEngine;
using Xunit;

public class PlatformTests : Scene
{
	PlataformaMove mover;
	DPEntity plat;

	/// <summary>A 32x8 platform at the origin going 40 pixels up and back, and a player entity at x, y.</summary>
	DPEntity Scene(float x, float y)
	{
		plat = Entity("plat", 0, 0, 32, 8);
		plat.gameObject.AddComponent<Animator>();
		mover = plat.gameObject.AddComponent<PlataformaMove>();
		mover.pontoA = new Vector3(0, 40, 0);
		mover.endState2 = PlataformaMove.PlatformState.Stopped;
		DPEntity player = Entity("player", x, y);
		player.gameObject.AddComponent<PlatformControllerPhysics>();
		player.gameObject.AddComponent<Animator>();
		return player;
	}

	[Fact]
	public void ThePlatformCarriesThePlayerUpAndBackAndLetsGoWhenItJumps()
	{
		DPEntity player = Scene(8, 10);
		bool ended = false;
		mover.OnEnd += () => ended = true;
		float top = 0;
		for (int i = 0; i < 400 && !ended; i++)
		{
			Frames(1);
			top = System.Math.Max(top, plat.y);
			Assert.InRange(player.bottom - plat.y - 8, -0.4f, 2f);
		}
		Assert.True(ended);
		Assert.InRange(top, 38, 40);
		Assert.InRange(plat.y, 0, 2);
		Assert.Equal(PlataformaMove.PlatformState.Stopped, mover.currentState);
		Assert.Same(plat.transform, player.transform.parent);
		Host.Hold("Jump");
		Frames(10);
		Assert.Null(player.transform.parent);
		Assert.True(player.bottom > plat.y + 9);
	}

	[Fact]
	public void APlayerBelowThePlatformIsNotCarried()
	{
		DPEntity player = Scene(8, -4);
		player.GetComponent<PlatformControllerPhysics>().useGravity = false;
		Frames(200);
		Assert.Null(player.transform.parent);
		Assert.Equal(-4, player.y);
	}
}
