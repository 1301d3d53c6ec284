using UnityEngine;

/// <summary>The camera follows its target, its view kept inside camBounds.</summary>
[RequireComponent(typeof(Camera))]
public class CameraFollowTarget : MonoBehaviour
{
	public Transform target;
	public CameraBounds camBounds;

	public void SetCameraBoundsRect(CameraBounds bounds)
	{
		camBounds = bounds;
	}
}
