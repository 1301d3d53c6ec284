/// <summary>A rectangle, x and y at its bottom left.</summary>
public class Rectangle
{
	public float x;
	public float y;
	public float width;
	public float height;

	public Rectangle(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public bool intersects(Rectangle r)
	{
		return x < r.x + r.width && r.x < x + width && y < r.y + r.height && r.y < y + height;
	}

	/// <summary>Writes the overlap of this rectangle and r into result, and returns it.</summary>
	public Rectangle intersection2(Rectangle r, Rectangle result)
	{
		float left = x > r.x ? x : r.x;
		float bottom = y > r.y ? y : r.y;
		float right = x + width < r.x + r.width ? x + width : r.x + r.width;
		float top = y + height < r.y + r.height ? y + height : r.y + r.height;
		result.x = left;
		result.y = bottom;
		result.width = right > left ? right - left : 0;
		result.height = top > bottom ? top - bottom : 0;
		return result;
	}
}
