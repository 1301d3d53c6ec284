/*
 * On a broadcast message, ramps the pixelizer's pixelize value from 1 up to 8 and back down, each
 * half taking the given duration, and then disables the pixelizer.
 */
using System.Collections;
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
	private PlatformControllerPhysics pc;

	private SimplePixelizer pixel;

	private void Awake()
	{
		pixel = GetComponent<SimplePixelizer>();
		BaseBehavior.AddListener(base.gameObject, "CameraDoPixelize");
	}

	private void CameraDoPixelize(float duration)
	{
		StartCoroutine(pixeliza(duration));
	}

	private IEnumerator pixeliza(float tm)
	{
		pixel.pixelize = 1;
		pixel.enabled = true;
		int ini = 1;
		int fim = 8;
		float t = 0f;
		while (t <= tm)
		{
			// With a duration of 1 and t at 0.5, Lerp gives 4.5, which RoundToInt rounds to 4
			// (half to even). Because t advances after the yield, the first frame shows 1.
			float perc = t / tm;
			int val = Mathf.RoundToInt(Mathf.Lerp(ini, fim, perc));
			if (val < 1)
			{
				val = 1;
			}
			pixel.pixelize = val;
			yield return null;
			t += Time.deltaTime;
		}
		t = 0f;
		while (t <= tm)
		{
			float perc = t / tm;
			int val = Mathf.RoundToInt(Mathf.Lerp(fim, ini, perc));
			if (val < 1)
			{
				val = 1;
			}
			pixel.pixelize = val;
			yield return null;
			t += Time.deltaTime;
		}
		pixel.pixelize = 1;
		pixel.enabled = false;
	}
}
