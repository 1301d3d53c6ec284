/*
 * Exercises the camera behaviours through the message bus, held buttons and axes: zoom easing, a
 * child copying its parent's size, shakes, the pixelize effect, and following a target inside
 * bounds that a zone can switch. Each test steps the host once after adding a component and before
 * sending it any message. Messages go out through BaseBehavior.MySendMessage.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	static Camera Cam() { return new GameObject("cam").AddComponent<Camera>(); }

	[Fact]
	public void ZoomStartsZoomedAndEasesAsAxisButtonAndMessagesSay()
	{
		Camera cam = Cam();
		cam.gameObject.AddComponent<AdjustZoom>();
		// The first step alone puts the zoom at 180.
		Host.Step();
		Assert.Equal(180f, cam.orthographicSize);

		// A negative Zoom axis eases out to 360 within 60 frames. Holding Zoom Button with the
		// axis at zero brings it back to 180.
		Host.SetAxis("Zoom", -1f);
		Frames(60);
		Assert.Equal(360f, cam.orthographicSize);

		Host.SetAxis("Zoom", 0f);
		Host.Hold("Zoom Button");
		Frames(60);
		Assert.Equal(180f, cam.orthographicSize);

		// With these two messages sent, a positive axis also ends at 360.
		BaseBehavior.MySendMessage("CameraZoomPlayerControls", false, null);
		BaseBehavior.MySendMessage("CameraZoomSet", false, null);
		Host.SetAxis("Zoom", 1f);
		Frames(60);
		Assert.Equal(360f, cam.orthographicSize);
	}

	[Fact]
	public void ChildCameraCopiesItsParentsSize()
	{
		Camera cam = Cam();
		Camera child = Child(cam.gameObject, "child").AddComponent<Camera>();
		child.gameObject.AddComponent<CameraCopyZoom>();
		cam.orthographicSize = 123f;
		Host.Step();
		Assert.Equal(123f, child.orthographicSize);
	}

	[Fact]
	public void ANewShakeReplacesTheRunningOneAndEndsAtZero()
	{
		Camera cam = Cam();
		cam.gameObject.AddComponent<CamShake>();
		Host.Step();
		BaseBehavior.MySendMessage("DoShakeCamera", new float[] { 0, 4, 10 }, null);
		Frames(5);
		// The second shake is sent while the first is still running. From the ninth step on, the
		// local position must be zero, so the first shake does not carry on.
		BaseBehavior.MySendMessage("DoShakeCamera2", new float[] { 90, 4, 0.1f }, null);
		float moved = 0f;
		for (int i = 0; i < 40; i++)
		{
			Host.Step();
			moved += cam.transform.localPosition.magnitude;
			if (i >= 8)
				Assert.Equal(Vector3.zero, cam.transform.localPosition);
		}
		// The summed offsets show that the replacing shake did move the camera before it ended.
		Assert.True(moved > 0f);
	}

	[Fact]
	public void PixelizeRisesToEightAndBackOverTheDurationThenTurnsOff()
	{
		Camera cam = Cam();
		SimplePixelizer pixel = cam.gameObject.AddComponent<SimplePixelizer>();
		pixel.enabled = false;
		cam.gameObject.AddComponent<CameraEffects>();
		Host.Step();
		BaseBehavior.MySendMessage("CameraDoPixelize", 0.5f, null);
		List<int> seen = new List<int>();
		for (int i = 0; i < 70; i++)
		{
			Host.Step();
			// A disabled pixelizer is recorded as 0, so IndexOf(0) finds the first step after the
			// effect switches off. IndexOf(8) finds when it peaks.
			seen.Add(pixel.enabled ? pixel.pixelize : 0);
		}
		Assert.InRange(seen.IndexOf(8), 26, 32);
		Assert.InRange(seen.IndexOf(0), 58, 64);
		Assert.Equal(1, pixel.pixelize);
	}

	[Fact]
	public void CameraFollowsInsideItsBoundsAndTheZoneSwitchesThem()
	{
		DPEntity player = Entity("player", 100, 50);
		CameraBounds a = Entity("a", 320, 0).gameObject.AddComponent<CameraBounds>();
		CameraBounds b = Entity("b", 1000, 0).gameObject.AddComponent<CameraBounds>();
		CamBoundsChange zone = Entity("zone", 600, 50).gameObject.AddComponent<CamBoundsChange>();
		GameObject rig = new GameObject("rig");
		rig.transform.position = new Vector3(0, 0, -10);
		Camera cam = Child(rig, "cam").AddComponent<Camera>();
		cam.orthographicSize = 90f;
		CameraFollowTarget follow = rig.AddComponent<CameraFollowTarget>();
		follow.target = player.transform;
		follow.camBounds = a;
		zone.cam = follow;
		zone.newBounds = b;

		// With orthographic size 90, the rig starts at (160, 90) even though the player is at
		// (100, 50). Moving the player to y 500 leaves y held at 90 while x follows to 400.
		Host.Step();
		Assert.Equal(new Vector3(160, 90, -10), rig.transform.position);
		player.transform.position = new Vector3(400, 500, 0);
		Host.Step();
		Assert.Equal(new Vector3(400, 90, -10), rig.transform.position);

		// Putting the player on the zone at (600, 50) hands the follower bounds b, after which the
		// rig rests at (840, 90, -10).
		player.transform.position = new Vector3(600, 50, 0);
		Host.Step();
		Assert.Same(b, follow.camBounds);
		Vector3 point = new Vector3(840, 90, -10);
		// The shake is added to the child camera, so the rig keeps its point. Each step, the
		// camera's offset must lie along x only, in whole units, within 4. Twelve frames later it
		// must be back at zero.
		cam.gameObject.AddComponent<CamShake>();
		Host.Step();
		BaseBehavior.MySendMessage("DoShakeCamera", new float[] { 0, 4, 2f }, null);
		bool moved = false;
		for (int i = 0; i < 110; i++)
		{
			Host.Step();
			Assert.Equal(point, rig.transform.position);
			Vector3 off = cam.transform.position - point;
			Assert.Equal(new Vector3(Mathf.Round(off.x), 0, 0), off);
			Assert.InRange(Mathf.Abs(off.x), 0f, 4f);
			moved |= off.x != 0f;
		}
		Assert.True(moved);
		Frames(12);
		Assert.Equal(point, cam.transform.position);
	}
}
