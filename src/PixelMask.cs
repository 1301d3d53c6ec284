/*
 * Per-pixel collision mask built from a texture's Color32 pixels, stored row by row so that pixel
 * (x, y) sits at index y * MaskWidth + x. The constructor registers one handler per collider type
 * in _check. Each handler turns its own and the other collider's parent position plus offset into
 * world points or rects, then passes them to a HitTest overload. The area overloads shift the
 * other shape into this mask's local space, trim it to the mask with clipRect, and scan the
 * overlapping pixels against an alpha threshold. Scratch vectors and rectangles are reused between
 * calls, and _rect, _point and _point2 are static, so every instance shares them.
 */
using System;
using UnityEngine;

public class PixelMask : Hitbox
{
	/// <summary>
	/// Filled from GetPixels32, so its length is width * height of the source texture.
	/// </summary>
	protected Color32[] pixelData;
    protected int MaskWidth;
    protected int MaskHeight;

	/// <summary>
	/// Minimum alpha for a solid pixel. Rect, circle and pixel-pair tests accept alpha &gt;=
	/// threshold, but the point test needs alpha &gt; threshold, so with threshold 1 a pixel of
	/// alpha 1 hits a rect and misses a point.
	/// </summary>
	public int threshold = 1;

    /// <summary>
    /// Leaves pixelData unset and registers no _check handlers.
    /// </summary>
    protected PixelMask()
        : base(1, 1, 0, 0)
    {
    }

    public PixelMask(Texture2D source, int x = 0, int y = 0)
        : base(1, 1, 0, 0)
    {
        pixelData = source.GetPixels32();
        _x = x;
        _y = y;
        _width = (uint)source.width;
        _height = (uint)source.height;
        MaskWidth = (int)_width;
        MaskHeight = (int)_height;

        // The Hitbox, PixelMask and Circle handlers each re-check the other collider's type and
        // return false on a mismatch.
        _check[typeof(Mask)] = CollideMask;
		_check[typeof(PixelMask)] = CollidePixelmask;
        _check[typeof(Hitbox)] = CollideHitbox;
        _check[typeof(Circle)] = CollideCircle;
    }

	/// <summary>
	/// Replaces the pixels and size but leaves the _check handlers as registered.
	/// </summary>
	public void SetData(Texture2D source)
	{
		pixelData = source.GetPixels32();
		_x = x;
		_y = y;
		_width = (uint)source.width;
		_height = (uint)source.height;

		MaskWidth = (int)_width;
		MaskHeight = (int)_height;
	}
	
	/// <summary>
	/// No bounds check: x = MaskWidth on row y writes pixel (0, y + 1), and anything past the array
	/// throws IndexOutOfRangeException.
	/// </summary>
	public void SetPixel(int x, int y, Color32 color)
	{
		pixelData[y*MaskWidth + x] = color;
	}

	
	/// <summary>
	/// Returns 1 when alpha is over 127, whatever threshold is set to.
	/// </summary>
	public int GetPixel(int x, int y)
	{
		return pixelData[y*MaskWidth + x].a > 127 ? 1 : 0;
	}

    /// <summary>
    /// Static scratch values, overwritten by every instance's collision call.
    /// </summary>
    protected static Rect _rect = new Rect(0, 0, 0, 0);
    protected static Vector2 _point = new Vector2(0, 0);
    protected static Vector2 _point2 = new Vector2(0, 0);
    Vector2 _p1 = new Vector2();
    Vector2 _p2 = new Vector2();

    /// <summary>
    /// Uses the other parent's position minus its origin as the single point to test.
    /// </summary>
    private bool CollidePoint(Mask other)
    {
        _p1.x = parent.x + _x;
        _p1.y = parent.y + _y;
        _p2.x = other.parent.x - other.parent.originX;
        _p2.y = other.parent.y - other.parent.originY;
        return HitTest(_p1, threshold, _p2);
    }

    public bool CollidePoint(Vector2 p2)
    {
        _p1.x = parent.x + _x;
        _p1.y = parent.y + _y;
        return HitTest(_p1, threshold, p2);
    }

    private bool CollideMask(Mask other)
    {
        _point.x = parent.x + _x;
        _point.y = parent.y + _y;
        _rect.x = other.parent.x - other.parent.originX;
        _rect.y = other.parent.y - other.parent.originY;
        _rect.width = other.parent.width;
        _rect.height = other.parent.height;
        return HitTest(_point, threshold, _rect);
    }

    private bool CollideHitbox(Mask otherb)
    {
        if (!(otherb is Hitbox))
            return false;
        var o = otherb as Hitbox;

        _point.x = parent.x + _x;
        _point.y = parent.y + _y;
        _rect.x = o.parent.x + o._x;
        _rect.y = o.parent.y + o._y;
        _rect.width = o._width;
        _rect.height = o._height;
        return HitTest(_point, threshold, _rect);
    }

	private bool CollidePixelmask(Mask otherb)
    {
		if (!(otherb is PixelMask))
			return false;
		
		var o = otherb as PixelMask;
		
		_point.x = parent.x + _x;
		_point.y = parent.y + _y;
		_point2.x = o.parent.x + o._x;
		_point2.y = o.parent.y + o._y;
		return HitTest(_point, threshold, o, _point2, o.threshold);  
    }

    internal bool HitTest(Vector2 firstPoint, int firstAlphaThreshold, Vector2 point)
	{
        // Offset of the point from the mask's corner, rounded: a corner at (10,10) and a point at
        // (12.6,10.2) test pixel (13,10).
        int pixelx = Mathf.RoundToInt(point.x - firstPoint.x);
        int pixely = Mathf.RoundToInt(point.y - firstPoint.y);
		if (pixelx >= 0 && pixely >= 0 && pixelx < MaskWidth && pixely < MaskHeight)
        {
            int pixelLoc = pixely * MaskWidth + pixelx;
            if (pixelData[pixelLoc].a - firstAlphaThreshold > 0)
            {
                return true;
            }
        }
        return false;
	}

    private bool CollideCircle(Mask otherb)
    {
        if (!(otherb is Circle))
            return false;
        var o = otherb as Circle;

        _point.x = parent.x + _x;
        _point.y = parent.y + _y;
        _rect.x = o.parent.x + o._x;
        _rect.y = o.parent.y + o._y;
        _rect.width = o._width;
        _rect.height = o._height;
        return HitTestCircle(_point, threshold, _rect, (int)o.radius);  
    }
    internal bool HitTestCircle(Vector2 firstPoint, int firstAlphaThreshold, Rect rect, int radius)
    {
        // Move the rect into mask-local coordinates before clipping.
        rect.x -= firstPoint.x;
        rect.y -= firstPoint.y;
        // The rect's corner plus the radius is taken as the circle centre, so the rect is treated
        // as the circle's bounding square.
        int center_x = Mathf.RoundToInt(rect.x + radius);
        int center_y = Mathf.RoundToInt(rect.y + radius);
        int radiuspow = radius * radius;
        _rec2.x = rect.x;
        _rec2.y = rect.y;
        _rec2.width = rect.width;
        _rec2.height = rect.height;
        // clipRect trims _rec2 in place and returns it, or returns null when nothing is left
        // inside the mask.
        Rectangle rec = clipRect(_rec2);
        if (rec == null)
            return false;
        rect.x = rec.x;
        rect.y = rec.y;
        rect.width = rec.width;
        rect.height = rec.height;
        _boundingBox.x = 0f;
        _boundingBox.y = 0f;
        _boundingBox.width = this._width;
        _boundingBox.height = this._height;
        // Second bound check against the mask's own (0, 0, _width, _height) box; the overlap from
        // intersection2 is kept in diff and gives the scan range.
        if (!rec.intersects(_boundingBox))
        {
            return false;
        }
        this.diff = rec.intersection2(_boundingBox, this.diff);
        rect.x = this.diff.x;
        rect.y = this.diff.y;
        rect.width = this.diff.width;
        rect.height = this.diff.height;
        int xmin = (int)System.Math.Round(rect.x);
        int ymin = (int)System.Math.Round(rect.y);
        int xmax = (int)System.Math.Round(rect.x + rect.width);
        int ymax = (int)System.Math.Round(rect.y + rect.height);
        int xdiff = 0, ydiff = 0;
        // Only pixels inside the circle count: with radius 3 and centre (5,5), pixel (7,7) gives 4
        // + 4 = 8 <= 9 and is tested, while (8,7) gives 13 and is skipped.
        for (int pixelx = xmin; pixelx < xmax; pixelx++)
        {
            for (int pixely = ymin; pixely < ymax; pixely++)
            {
                int pixelLoc = pixely * this.MaskWidth + pixelx;
                xdiff = pixelx - center_x;
                ydiff = pixely - center_y;
                if (xdiff * xdiff + ydiff * ydiff > radiuspow)
                {
                    continue;
                }
                // Guards the array end, since the rounded bounds can reach past the last row.
                if (pixelLoc < pixelData.Length && (pixelData[pixelLoc].a - firstAlphaThreshold >= 0))
                {
                    return true;
                }
            }
        }
        return false;
    }

    Rectangle diff = new Rectangle(0, 0, 0, 0);
    Rectangle _boundingBox = new Rectangle (0f, 0f, 0f, 0f);
    Rectangle _rec2 = new Rectangle(0f, 0f, 0f, 0f);
    internal bool HitTest(Vector2 firstPoint, int firstAlphaThreshold, Rect rect)
	{
        // Same flow as the circle test without the distance filter: localise, clip, intersect,
        // then return on the first solid pixel.
        rect.x -= firstPoint.x;
        rect.y -= firstPoint.y;
        _rec2.x = rect.x;
        _rec2.y = rect.y;
        _rec2.width = rect.width;
        _rec2.height = rect.height;
        var rec = clipRect(_rec2);
        if (rec == null)
            return false;
        rect.x = rec.x;
        rect.y = rec.y;
        rect.width = rec.width;
        rect.height = rec.height; 
        _boundingBox.x = _boundingBox.y = 0;
        _boundingBox.width = _width;
        _boundingBox.height = _height;
        if (!rec.intersects(_boundingBox))
			return false;
        this.diff = rec.intersection2(_boundingBox, this.diff);
        rect.x = this.diff.x;
        rect.y = this.diff.y;
        rect.width = this.diff.width;
        rect.height = this.diff.height;
        int xmin = (int)System.Math.Round(rect.x);
        int ymin = (int)System.Math.Round(rect.y);
        int xmax = (int)System.Math.Round(rect.x + rect.width);
        int ymax = (int)System.Math.Round(rect.y + rect.height);

        for (int pixelx = xmin; pixelx < xmax; pixelx++)
        {
            for (int pixely = ymin; pixely < ymax; pixely++)
            {
                int pixelLoc = pixely * MaskWidth + pixelx;
                if (pixelLoc < pixelData.Length && (pixelData[pixelLoc].a - firstAlphaThreshold >= 0))
                {
                    return true;
                }
            }
        }
        return false;
	}
	
    Rectangle _rectA = new Rectangle(0f, 0f, 0f, 0f);
    Rectangle _rectB = new Rectangle(0f, 0f, 0f, 0f);
    Rectangle _recB2 = new Rectangle(0f, 0f, 0f, 0f);
    Rectangle _recA2 = new Rectangle(0f, 0f, 0f, 0f);
        
    internal bool HitTest(Vector2 firstPoint, int firstAlphaThreshold, PixelMask other, Vector2 secondBitmapDataPoint, int secondAlphaThreshold = 1) 
	{
		// Each mask's rect is expressed in the other's space: _rectB is the other mask relative to
		// this one and _rectA is this mask relative to the other. Clipping each to its own mask
		// yields the same overlap seen from both sides. Example: this 10x10 at (0,0), other 10x10
		// at (6,4) gives recB (6,4,4,6) and recA (0,0,4,6).
		_rectA.x = firstPoint.x;
		_rectA.y = firstPoint.y;
        _rectA.width = _width;
        _rectA.height = _height;
        _rectB.x = secondBitmapDataPoint.x;
        _rectB.y = secondBitmapDataPoint.y;
        _rectB.width = other._width;
        _rectB.height = other._height;
        _rectB.x -= firstPoint.x;
        _rectB.y -= firstPoint.y;
        _rectA.x -= secondBitmapDataPoint.x;
        _rectA.y -= secondBitmapDataPoint.y;
        _recB2.x = _rectB.x;
        _recB2.y = _rectB.y;
        _recB2.width = _rectB.width;
        _recB2.height = _rectB.height;
        _recA2.x = _rectA.x;
        _recA2.y = _rectA.y;
        _recA2.width = _rectA.width;
        _recA2.height = _rectA.height;
        var recB = clipRect(_recB2);
        var recA = other.clipRect(_recA2);
        if (recB == null || recA == null)
            return false;
        bool same_size = (recB.width == recA.width) && (recB.height == recA.height);
        // Debug.Break pauses the editor when the two overlaps differ, and the scan then uses
        // recB's size.
        if (!same_size)
            Debug.Break();
        int x1 = (int)System.Math.Round(recA.x);
        int y1 = (int)System.Math.Round(recA.y);
        int x2 = (int)System.Math.Round(recB.x);
        int y2 = (int)System.Math.Round(recB.y);
        int width = (int)System.Math.Round(recB.width);
        int rec_height = (int)System.Math.Round(recB.height);
        for (int xvalue = 0; xvalue < width; xvalue++)
        {
            for (int yvalue = 0; yvalue < rec_height; yvalue++)
            {
                // x1,y1 offset into the other mask and x2,y2 offset into this one; a hit needs
                // both pixels at or above their thresholds.
                int OtherPixelLoc = ((y1 + yvalue) * other.MaskWidth + (xvalue + x1));
                int pixelLoc = ((y2 + yvalue) * MaskWidth + (xvalue + x2));
                bool a1 = (other.pixelData[OtherPixelLoc].a - secondAlphaThreshold >= 0);
                bool a2 = (pixelData[pixelLoc].a - firstAlphaThreshold >= 0);
                if (a1 && a2)
                {
                    return true;
                }
            }
        }
		return false;
    }

    /// <summary>
    /// Trims r in place to the mask's width and height and returns that same object, or null when
    /// none is left. Example with width 16: x = -3, w = 10 becomes x = 0, w = 7; x = 10, w = 10
    /// becomes w = 6.
    /// </summary>
    private Rectangle clipRect(Rectangle r)
    {
        if (r.x < 0)
        {
            r.width -= -r.x;
            r.x = 0;
            if (r.x + r.width <= 0)
            {
                return null;
            }
        }
        if (r.y < 0)
        {
            r.height -= -r.y;
            r.y = 0;
            if (r.y + r.height <= 0)
            {
                return null;
            }
        }
        if (r.x + r.width >= width)
        {
            r.width -= (r.x + r.width) - width;
            if (r.width <= 0)
            {
                return null;
            }
        }
        if (r.y + r.height >= height)
        {
            r.height -= (r.y + r.height) - height;
            if (r.height <= 0)
            {
                return null;
            }
        }
        return r;
    }
}
