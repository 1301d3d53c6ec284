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
	}

	public int x { get { return _x; } }
	public int y { get { return _y; } }
	public int width { get { return (int)_width; } }
	public int height { get { return (int)_height; } }
}
