using UnityEngine;
using Xunit;

public class CollisionTests : Scene
{
	[Fact]
	public void BoxEntitiesCollideWhereTheyOverlapAtTheGivenPosition()
	{
		DPEntity a = Entity("a", 0, 0);
		DPEntity b = Entity("wall", 20, 0);
		DPEntity c = Entity("spike", 40, 0);
		Frames(1);

		Assert.Null(a.Collide("wall", 0, 0));
		Assert.Same(b, a.Collide("wall", 10, 0));
		Assert.Null(a.Collide("wall", 4, 0));
		Assert.Null(a.Collide("spike", 10, 0));
		Assert.Same(c, a.CollideTypes(new[] { "wall", "spike" }, 37, 0));
		Assert.Same(b, a.CollideWith(b, 20, 15));
		Assert.Null(a.CollideWith(b, 20, 16));
		Assert.Equal(0, a.transform.position.x);

		a.originX = 8;
		a.originY = 8;
		Assert.Same(b, a.Collide("wall", 20, 0));
		Assert.Equal(-8, a.bottom);
		Assert.Equal(new Vector3(0, 0, 0), a.Center);
		a.MoveBy(5, 3);
		Assert.Equal(new Vector3(5, 3, 0), a.transform.position);
	}

	[Fact]
	public void APixelMaskCollidesOnlyWithItsFilledPixels()
	{
		// 8x8 texture, all filled but a 4x4 hole at its top right
		Texture2D tex = new Texture2D(8, 8);
		for (int y = 0; y < 8; y++)
			for (int x = 0; x < 8; x++)
				tex.SetPixel(x, y, x >= 4 && y >= 4 ? Color.clear : Color.white);
		DPEntity shape = Entity("shape", 100, 100, 8, 8);
		shape.mask = new PixelMask(tex);
		DPEntity box = Entity("box", 0, 0, 2, 2);
		Frames(1);

		Assert.Same(shape, box.Collide("shape", 101, 101));
		Assert.Null(box.Collide("shape", 105, 105));
		Assert.Same(shape, box.Collide("shape", 103, 105));
		Assert.Null(box.Collide("shape", 110, 110));
		Assert.Same(box, shape.CollideWith(box, -1, -1));
		Assert.Null(shape.CollideWith(box, -5, -5));
		Assert.Null(box.Collide("shape", 105, 105));
	}
}
