/// <summary>A circle mask: its box is _x, _y, 2 radius wide and high.</summary>
public class Circle : Hitbox
{
	public int radius;

	public Circle(int radius, int x = 0, int y = 0)
		: base(radius * 2, radius * 2, x, y)
	{
		this.radius = radius;
	}
}
