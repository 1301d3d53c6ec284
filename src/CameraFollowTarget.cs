using UnityEngine;

/// <summary>
/// On the camera's parent (a rig): the rig follows its target, the view of the Camera below it
/// kept inside camBounds.
/// </summary>
public class CameraFollowTarget : MonoBehaviour
{
	public Transform target;
	public CameraBounds camBounds;

	private Camera cam;

	private float depth;

	private void Awake()
	{
		cam = GetComponentsInChildren<Camera>()[0];
		depth = base.transform.position.z;
	}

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
