/*
 * Checks DPEntity's box collision queries at a given position without moving the entity: Collide
 * for one type, CollideTypes over several types, and CollideWith for a single entity. It also
 * checks how an origin offset shifts the box.
 */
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
	}
}
