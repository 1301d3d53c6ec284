/// <summary>A box mask at _x, _y from its entity's position, _width by _height.</summary>
public class Hitbox : Mask
{
	internal int _x;
	internal int _y;
	internal uint _width;
	internal uint _height;

	public Hitbox(int width, int height, int x, int y)
	{
		_width = (uint)width;
		_height = (uint)height;
		_x = x;
		_y = y;
		_check[typeof(Mask)] = CollideMask;
		_check[typeof(Hitbox)] = CollideHitbox;
	}

	public int x { get { return _x; } set { _x = value; } }
	public int y { get { return _y; } set { _y = value; } }
	public int width { get { return (int)_width; } set { _width = (uint)value; } }
	public int height { get { return (int)_height; } set { _height = (uint)value; } }

	private bool CollideMask(Mask other)
	{
		return parent.x + _x + _width > other.parent.x - other.parent.originX
			&& parent.y + _y + _height > other.parent.y - other.parent.originY
			&& parent.x + _x < other.parent.x - other.parent.originX + other.parent.width
			&& parent.y + _y < other.parent.y - other.parent.originY + other.parent.height;
	}

	private bool CollideHitbox(Mask mask)
	{
		Hitbox other = (Hitbox)mask;
		return parent.x + _x + _width > other.parent.x + other._x
			&& parent.y + _y + _height > other.parent.y + other._y
			&& parent.x + _x < other.parent.x + other._x + other._width
			&& parent.y + _y < other.parent.y + other._y + other._height;
	}
}
