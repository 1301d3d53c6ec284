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
			default:
				return linear;
		}
	}

	public static void DrawFillCircle(Texture2D tex, int cx, int cy, int radius, Color color)
	{
		for (int y = Mathf.RoundToInt(Mathf.Max(cy - radius, 0)); y <= cy + radius && y < tex.height; y++)
			for (int x = Mathf.RoundToInt(Mathf.Max(cx - radius, 0)); x <= cx + radius && x < tex.width; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
					tex.SetPixel(x, y, color);
	}

	public static void DrawFillCircle(PixelMask mask, int cx, int cy, int radius, Color color)
	{
		for (int y = Mathf.RoundToInt(Mathf.Max(cy - radius, 0)); y <= cy + radius && y < mask.height; y++)
			for (int x = Mathf.RoundToInt(Mathf.Max(cx - radius, 0)); x <= cx + radius && x < mask.width; x++)
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
					mask.SetPixel(x, y, color);
	}

	public static void DrawFillRectangle(Texture2D tex, int left, int bottom, int width, int height, Color color)
	{
		for (int y = Mathf.RoundToInt(Mathf.Max(bottom, 0)); y < bottom + height && y < tex.height; y++)
			for (int x = Mathf.RoundToInt(Mathf.Max(left, 0)); x < left + width && x < tex.width; x++)
				tex.SetPixel(x, y, color);
	}

	public static void DrawFillRectangle(PixelMask mask, int left, int bottom, int width, int height, Color color)
	{
		for (int y = Mathf.RoundToInt(Mathf.Max(bottom, 0)); y < bottom + height && y < mask.height; y++)
			for (int x = Mathf.RoundToInt(Mathf.Max(left, 0)); x < left + width && x < mask.width; x++)
				mask.SetPixel(x, y, color);
	}
}
