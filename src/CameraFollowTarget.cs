using UnityEngine;

/// <summary>The camera follows its target, its view kept inside camBounds.</summary>
[RequireComponent(typeof(Camera))]
public class CameraFollowTarget : MonoBehaviour
{
	public Transform target;
	public CameraBounds camBounds;

	private Camera cam;

	private float depth;

	private void Awake()
	{
		cam = GetComponent<Camera>();
		depth = base.transform.position.z;
	}

	// LateUpdate runs after the target moved and after coroutines (CamShake puts the local
	// position back at zero, depth too), and after every CameraBounds has computed its limits in its Start.
	private void LateUpdate()
	{
		Vector3 pos = target.position;
		if (camBounds != null)
		{
			float halfHeight = cam.orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			pos.x = Mathf.Clamp(pos.x, camBounds.MinX + halfWidth, camBounds.MaxX - halfWidth);
			pos.y = Mathf.Clamp(pos.y, camBounds.MinY + halfHeight, camBounds.MaxY - halfHeight);
		}
		base.transform.position = new Vector3(pos.x, pos.y, depth);
	}

	public void SetCameraBoundsRect(CameraBounds bounds)
	{
		camBounds = bounds;
	}
}
