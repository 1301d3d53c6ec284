/*
 * Shakes the camera by writing a random offset to its local position each frame for a set time,
 * then resetting it to zero. Two broadcast messages each take an array of angle in degrees, force
 * and duration, and each starts one of two coroutines. Starting either coroutine stops both first,
 * so only one shake runs at a time.
 */
using System.Collections;
using UnityEngine;

public class CamShake : MonoBehaviour
{
	private Camera cam;

	private Vector3 shakeOffset = new Vector3(0f, 0f, 0f);

	private Vector3 shakeOffset2 = new Vector3(0f, 0f, 0f);

	private float[] shakeParams = new float[3];

	private void Awake()
	{
		cam = GetComponent<Camera>();
		BaseBehavior.AddListener(base.gameObject, "DoShakeCamera");
		BaseBehavior.AddListener(base.gameObject, "DoShakeCamera2");
	}

	private void Update()
	{
	}

	public void DoShakeCamera(float[] angForca)
	{
		Debug.Log("shaking1");
		// The array needs at least three entries, and the values are copied so the coroutine reads
		// them when it starts.
		shakeParams[0] = angForca[0];
		shakeParams[1] = angForca[1];
		shakeParams[2] = angForca[2];
		StopCoroutine("DoShake");
		StopCoroutine("DoShake2");
		StartCoroutine("DoShake");
	}

	public void DoShakeCamera2(float[] angForca)
	{
		Debug.Log("shaking2");
		shakeParams[0] = angForca[0];
		shakeParams[1] = angForca[1];
		shakeParams[2] = angForca[2];
		StopCoroutine("DoShake2");
		StopCoroutine("DoShake");
		StartCoroutine("DoShake2");
	}

	private IEnumerator DoShake()
	{
		shakeOffset = Vector3.zero;
		float dir = shakeParams[0];
		float force = shakeParams[1];
		float duration = shakeParams[2];
		float cos = Mathf.Cos(dir * Mathf.Deg2Rad);
		float sin = Mathf.Sin(dir * Mathf.Deg2Rad);
		Vector3 dest = new Vector3(0f, 0f, 0f);
		dest.x = cos;
		dest.y = sin;
		float time = 0f;
		while (time < duration)
		{
			time += Time.deltaTime;
			// This picks a random point on a unit segment at the given angle; for angle 0 and
			// force 4, x is a whole number from -4 to 4 and y is 0.
			shakeOffset = Vector3.Lerp(-dest, dest, Random.value);
			shakeOffset.x = Mathf.Round(shakeOffset.x * force);
			shakeOffset.y = Mathf.Round(shakeOffset.y * force);
			base.transform.localPosition = shakeOffset;
			yield return null;
		}
		// The camera resets to local zero, not to the position it held before the shake.
		base.transform.localPosition = Vector3.zero;
	}

	private IEnumerator DoShake2()
	{
		shakeOffset = Vector3.zero;
		shakeOffset2 = Vector3.zero;
		float dir = shakeParams[0];
		float force = shakeParams[1];
		float duration = shakeParams[2];
		float cos = Mathf.Cos(dir * Mathf.Deg2Rad);
		float sin = Mathf.Sin(dir * Mathf.Deg2Rad);
		Vector3 dest = new Vector3(0f, 0f, 0f);
		Vector3 dest2 = new Vector3(0f, 0f, 0f);
		dest.x = cos;
		dest.y = sin;
		// dest2 swaps sine and cosine, mirroring the angle about the diagonal, so blending two
		// random points spreads the shake off a single line; at angle 0 the offsets fill a square.
		dest2.x = sin;
		dest2.y = cos;
		float time = 0f;
		while (time < duration)
		{
			time += Time.deltaTime;
			shakeOffset = Vector3.Lerp(-dest, dest, Random.value);
			shakeOffset2 = Vector3.Lerp(-dest2, dest2, Random.value);
			shakeOffset = Vector3.Lerp(shakeOffset, shakeOffset2, Random.value);
			shakeOffset.x = Mathf.Round(shakeOffset.x * force);
			shakeOffset.y = Mathf.Round(shakeOffset.y * force);
			base.transform.localPosition = shakeOffset;
			yield return null;
		}
		base.transform.localPosition = Vector3.zero;
	}
}
