/*
 * Fades an AudioSource's volume to a target over a given time and can stop the source at the end.
 * A new fade stops the running one first.
 */
using System.Collections;
using UnityEngine;

public class FadeSource : MonoBehaviour
{
	private struct FadeParams
	{
		public AudioSource src;

		public float val;

		public float time;

		public bool stop;
	}

	private bool trackFading;

	private void Awake()
	{
	}

	public void FadeSet(AudioSource src, float valueTo, float time, bool stop = false)
	{
		FadeParams fadeParams = default(FadeParams);
		fadeParams.src = src;
		fadeParams.val = valueTo;
		fadeParams.time = time;
		fadeParams.stop = stop;
		if (trackFading)
		{
			// Stopping by name works only because the coroutine is also started by name.
			StopCoroutine("_FadeTo");
		}
		StartCoroutine("_FadeTo", fadeParams);
	}

	private IEnumerator _FadeTo(FadeParams p)
	{
		trackFading = true;
		float initialVol = p.src.volume;
		float difference = Mathf.Abs(p.val - p.src.volume);
		float elapsed = 0f;
		// Times under 0.001 set the volume at once instead of dividing by a near-zero time.
		if (p.time < 0.001f)
		{
			p.src.volume = p.val;
			if (p.stop)
			{
				p.src.Stop();
			}
			trackFading = false;
			yield break;
		}
		// Once elapsed passes the time, Lerp clamps at the target, so the loop ends and the volume
		// snaps exactly to it.
		while (difference > 0.01f)
		{
			elapsed += Time.deltaTime;
			p.src.volume = Mathf.Lerp(initialVol, p.val, elapsed / p.time);
			difference = Mathf.Abs(p.val - p.src.volume);
			yield return null;
		}
		p.src.volume = p.val;
		if (p.stop)
		{
			p.src.Stop();
		}
		trackFading = false;
	}
}
