/*
 * Turns an EasingType into an easing curve over t, and fills circles and rectangles of one colour
 * into a Texture2D or a PixelMask. Each public Draw method passes its target's size and its own
 * SetPixel, as a callback, to one shared loop. That loop clips the shape to the image, so
 * coordinates outside it are skipped rather than written.
 */
using UnityEngine;

public static class Tools
{
	public delegate float EaseFunction(float t);

	public static float linear(float t)
	{
		return t;
	}

	public static float quartIn(float t)
	{
		// At t = 0.5 this gives 0.0625, so almost all of the rise comes near t = 1.
		return t * t * t * t;
	}

	/// <summary>A random value from 0 to 1, whatever t is.</summary>
	public static float rand(float t)
	{
		return Random.value;
	}

	public static EaseFunction getEase(EasingType type)
	{
		switch (type)
		{
			case EasingType.QuartIn:
				return quartIn;
			case EasingType.Rand:
				return rand;
			// Linear, and any value outside the enum's names, both get linear.
			default:
				return linear;
		}
	}

	public static void DrawFillCircle(Texture2D tex, int cx, int cy, int radius, Color color)
	{
		FillCircle(tex.width, tex.height, cx, cy, radius, (x, y) => tex.SetPixel(x, y, color));
	}

	public static void DrawFillCircle(PixelMask mask, int cx, int cy, int radius, Color color)
	{
		FillCircle(mask.width, mask.height, cx, cy, radius, (x, y) => mask.SetPixel(x, y, color));
	}

	public static void DrawFillRectangle(Texture2D tex, int left, int bottom, int width, int height, Color color)
	{
		FillRectangle(tex.width, tex.height, left, bottom, width, height, (x, y) => tex.SetPixel(x, y, color));
	}

	public static void DrawFillRectangle(PixelMask mask, int left, int bottom, int width, int height, Color color)
	{
		FillRectangle(mask.width, mask.height, left, bottom, width, height, (x, y) => mask.SetPixel(x, y, color));
	}

	// os pixels do círculo dentro de uma imagem de sizeX por sizeY
	static void FillCircle(int sizeX, int sizeY, int cx, int cy, int radius, System.Action<int, int> set)
	{
		// Both loops start no lower than 0 and stop before the image's size, so only the part of
		// the circle inside the image is set. For example, radius 1 at 0, 0 sets only 0,0, 1,0 and
		// 0,1, since 1,1 lies at squared distance 2 > 1.
		for (int y = System.Math.Max(cy - radius, 0); y <= cy + radius && y < sizeY; y++)
			for (int x = System.Math.Max(cx - radius, 0); x <= cx + radius && x < sizeX; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
					set(x, y);
	}

	// os pixels do retângulo dentro de uma imagem de sizeX por sizeY
	static void FillRectangle(int sizeX, int sizeY, int left, int bottom, int width, int height, System.Action<int, int> set)
	{
		for (int y = System.Math.Max(bottom, 0); y < bottom + height && y < sizeY; y++)
			for (int x = System.Math.Max(left, 0); x < left + width && x < sizeX; x++)
				set(x, y);
	}
}
