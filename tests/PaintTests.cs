/*
 * Tests MousePaint: strokes filling a texture and a pixel mask, the order of the events they
 * raise, and a mirrored MousePaintCopy. It also covers a paint amount that runs out and returns as
 * points are removed, and removal after a time or past a size. Every test starts from the
 * constructor's scene, where Mouse sets the cursor and the Paint button together and then steps
 * frames.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class PaintTests : Scene
{
	MousePaint paint;
	List<string> ev = new List<string>();

	// a 32x32 paint at 100, 100; the pixel-art camera shows the world point at its screen point
	public PaintTests()
	{
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		// Orthographic size 360, centred at (640, 360), spans 0 to 720 vertically, so world and
		// screen points coincide.
		cam.orthographicSize = 360;
		cam.transform.position = new Vector3(640, 360, -10);
		cam.gameObject.AddComponent<MouseCursorJoystick>();
		paint = new GameObject("paint").AddComponent<MousePaint>();
		paint.transform.position = new Vector3(100, 100, 0);
		paint.CameraPixelart = cam;
		paint.TextureWidth = paint.TextureHeight = 32;
		paint.OnMouseEnter += () => ev.Add("enter");
		paint.OnMouseExit += () => ev.Add("exit");
		paint.OnMouseStartPaint += () => ev.Add("start");
		paint.OnMouseEndPaint += () => ev.Add("end");
		paint.OnPaint += p => ev.Add("paint" + p);
		paint.OnPaintRemoveStart += () => ev.Add("removing");
		paint.OnPaintRemove += p => ev.Add("remove" + p);
		paint.OnPaintRemoveEnd += () => ev.Add("removed");
	}

	void Mouse(float x, float y, bool held, int frames = 1)
	{
		Host.SetMouse(new Vector3(x, y, 0), held);
		Host.Hold(held ? "Paint" : "");
		Frames(frames);
	}

	/// <summary>
	/// Texture pixels are relative to the paint at (100, 100), so world (110, 110) is pixel (10,
	/// 10).
	/// </summary>
	bool Painted(int x, int y) { return paint.GetPaintTexture().GetPixel(x, y).a > 0; }

	int Mask(int x, int y) { return ((PixelMask)paint.GetComponent<DPEntity>().mask).GetPixel(x, y); }

	[Fact]
	public void PaintingFillsTheCursorsPathIntoTextureAndMasksAndTheMirroredCopy()
	{
		paint.UsePaintAmount = false;
		paint.ignoreEntities = new[] { Entity("player", 108, 108, 4, 4) };
		MousePaintCopy copy = new GameObject("copy").AddComponent<MousePaintCopy>();
		copy.transform.position = new Vector3(300, 0, 0);
		copy.mousePaint = paint;
		copy.IsReverseHorizontal = true;
		Frames(1);
		copy.OnPaint += p => ev.Add("copy" + p);
		copy.OnMouseEndPaint += () => ev.Add("copy end");

		// The stroke from (110, 110) to (120, 110) raises paints at 110, 114 and 120. The copy at
		// x 300 mirrors local x as 300 + 31 - x, giving 321 for local 10 and 311 for local 20, and
		// keeps y local.
		Mouse(110, 110, true);
		Mouse(120, 110, true);
		Mouse(120, 110, false);
		Mouse(200, 200, false);

		// The ignored 4x4 player at (108, 108) covers local (10, 10), which stays unpainted and
		// unmasked.
		Assert.True(Painted(15, 10) && Mask(15, 10) == 1 && Mask(25, 10) == 0);
		Assert.Equal(1, paint.GetMask(0).GetPixel(25, 10));
		Assert.False(Painted(10, 10) || Mask(10, 10) == 1);
		Assert.Same(paint.GetMask(0), copy.GetComponent<DPEntity>().mask);
		Assert.Same(paint.GetMeshRev(), copy.GetComponent<MeshFilter>().sharedMesh);
		string all = string.Join(",", ev);
		Assert.Equal("enter,start,paint(110.0, 110.0, 0.0),copy(321.0, 10.0, 0.0),start,paint(114.0, 110.0, 0.0),copy(317.0, 10.0, 0.0),"
			+ "paint(120.0, 110.0, 0.0),copy(311.0, 10.0, 0.0),end,copy end,exit", all);

		// While paint is disabled by message, a held stroke paints nothing; the enable message
		// brings painting back.
		BaseBehavior.MySendMessage("DisableMousePaint", null, null);
		Mouse(110, 125, true);
		Assert.False(Painted(10, 25));
		BaseBehavior.MySendMessage("EnableMousePaint", null, null);
		Mouse(110, 125, true);
		Assert.True(Painted(10, 25));
	}

	[Fact]
	public void PaintRunsOutAndComesBackOnceItsPointsAreRemovedAfterMouseUp()
	{
		// The stroke toward local x 30 stops once the amount reaches 0, before x 29. After
		// release, pixel 1 clears first. Ten frames later pixel 10 has cleared too and the amount
		// is back at 5.
		paint.StartRemove = true;
		Mouse(102, 110, true);
		Mouse(130, 110, true);
		Assert.Equal(0, paint.CurrentPaintAmount);
		Assert.True(Painted(1, 10) && Painted(12, 10));
		Assert.False(Painted(29, 10));

		Mouse(130, 110, false);
		Assert.False(Painted(1, 10));
		Assert.True(Painted(4, 10) && Mask(4, 10) == 1);
		Mouse(130, 110, false, 10);
		Assert.False(Painted(10, 10) || Mask(10, 10) == 1);
		Assert.Equal(5, paint.CurrentPaintAmount);
		Assert.Contains("end,removing,remove(102.0, 110.0, 0.0)", string.Join(",", ev));
		Assert.EndsWith("removed", string.Join(",", ev));
	}

	[Fact]
	public void PointsGoAfterATimeWhenTheFlagSaysSo()
	{
		// With StartRemoveTime 0.2, the point is gone within 4 frames of release, raising end,
		// removing, remove and removed in that order.
		paint.StartRemoveWithTime = true;
		paint.StartRemoveTime = 0.2f;
		Mouse(110, 110, true, 10);
		Assert.True(Painted(10, 10));
		Mouse(110, 110, false, 4);
		Assert.False(Painted(10, 10));
		Assert.EndsWith("end,removing,remove(110.0, 110.0, 0.0),removed", string.Join(",", ev));
	}

	[Fact]
	public void PointsGoPastASizeWhileStillPainting()
	{
		paint.StartRemove = paint.UseRemoveWithSize = true;
		// Past size 2, the first point is removed while the button is still held, before any end
		// event.
		paint.MaxSizeToStartRemove = 2;
		Mouse(102, 110, true);
		Mouse(114, 110, true);
		Assert.EndsWith("paint(114.0, 110.0, 0.0),removing,remove(102.0, 110.0, 0.0)", string.Join(",", ev));
	}
}
