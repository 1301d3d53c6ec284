/*
 * Copies the orthographic size of the parent camera, or of an assigned camera, to this camera
 * every frame after Update.
 */
using UnityEngine;

public class CameraCopyZoom : MonoBehaviour
{
	public Camera parent;

	private Camera cam;

	private void Start()
	{
		cam = GetComponent<Camera>();
		if (parent == null)
		{
			parent = base.transform.parent.GetComponent<Camera>();
		}
	}

	private void LateUpdate()
	{
		cam.orthographicSize = parent.orthographicSize;
	}
}
