/*
 * Tests pixel-mask collision for an entity whose 8x8 mask is filled only at its lower left 4x4. It
 * is checked against a box, a hitbox, a circle and another pixel mask, and then after SetPixel and
 * SetData change which pixels collide.
 */
using UnityEngine;
using Xunit;

public class PixelMaskTests : Scene
{
	DPEntity s;

	// an entity 16x16 whose mask is 8x8, filled only at its bottom left 4x4
	public PixelMaskTests()
	{
		Texture2D tex = new Texture2D(8, 8);
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 4; x++)
				tex.SetPixel(x, y, Color.white);
		s = Entity("s", 0, 0);
		s.mask = new PixelMask(tex);
	}

	// s placed so that o stands at dx, dy from it
	bool Hit(DPEntity o, float dx, float dy)
	{
		return s.CollideWith(o, o.x - dx, o.y - dy) != null;
	}

	DPEntity Other(int size, Mask mask)
	{
		DPEntity o = Entity("o", 50, 50, size, size);
		o.mask = mask;
		return o;
	}

	[Fact]
	public void APixelMaskCollidesPixelByPixelWithBoxesCirclesAndPixelMasks()
	{
		DPEntity box = Entity("o", 50, 50, 2, 2);
		DPEntity hitbox = Other(2, new Hitbox(2, 2, 0, 0));
		DPEntity circle = Other(4, new Circle(2));
		DPEntity pixels = Other(8, new PixelMask(new Texture2D(8, 8)));
		((PixelMask)pixels.mask).SetPixel(0, 0, Color.white);
		PixelMask m = (PixelMask)s.mask;

		foreach (DPEntity o in new[] { box, hitbox })
		{
			// At offset (1, 1) the 2x2 shape overlaps the filled corner. At (5, 1) it covers only
			// the empty pixels 5 and 6.
			Assert.True(Hit(o, 1, 1));
			Assert.False(Hit(o, 5, 1));
		}
		Assert.True(Hit(circle, 2, 2));
		Assert.False(Hit(circle, 3, 3));
		// The other mask's single pixel lands on s's pixel (3, 3), inside the filled block, or on
		// (4, 0), just outside it.
		Assert.True(Hit(pixels, 3, 3));
		Assert.False(Hit(pixels, 4, 0));

		// After pixel (5, 1) is set, the box at (5, 1) hits. SetData with a blank texture then
		// clears the corner, so (1, 1) misses.
		m.SetPixel(5, 1, Color.white);
		Assert.Equal(1, m.GetPixel(5, 1));
		Assert.True(Hit(box, 5, 1));
		m.SetData(new Texture2D(8, 8));
		Assert.Equal(0, m.GetPixel(1, 1));
		Assert.False(Hit(box, 1, 1));
	}

	[Fact]
	public void AMaskBeyondThePixelsMissesAndTheNextTestStillWorks()
	{
		DPEntity box = Entity("o", 50, 50, 2, 2);
		DPEntity pixels = Other(8, new PixelMask(new Texture2D(8, 8)));
		((PixelMask)pixels.mask).SetPixel(0, 0, Color.white);

		foreach (DPEntity o in new[] { box, pixels })
		{
			// Offset (12, 12) lies inside s's 16x16 entity but past its 8x8 mask, so it must miss.
			// The hit at (1, 1) that follows shows the miss left no stale state.
			Assert.False(Hit(o, 12, 12));
			Assert.True(Hit(o, 1, 1));
		}
	}
}
