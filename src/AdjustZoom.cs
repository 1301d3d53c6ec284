/*
 * Eases an orthographic camera each frame toward either a zoomed-in size or the full-height size.
 * The target is picked by the zoom axis or button while player control is on, and by the
 * CameraZoomSet and CameraZoomPlayerControls messages registered in Awake.
 */
using UnityEngine;

public class AdjustZoom : MonoBehaviour
{
	public float UsedScreenHeight = 720f;

	[Range(1f, 2f)]
	public int ZoomValue = 2;

	public bool PlayerControlsZoom = true;

	private bool zoom = true;

	private void Awake()
	{
		BaseBehavior.AddListener(base.gameObject, "CameraZoomPlayerControls");
		BaseBehavior.AddListener(base.gameObject, "CameraZoomSet");
	}

	private void Start()
	{
		// The camera starts zoomed in: with height 720 and ZoomValue 2 the size is 720 / 4 = 180,
		// against a full size of 360.
		GetComponent<Camera>().orthographicSize = UsedScreenHeight / (2 * ZoomValue);
	}

	private void CameraZoomPlayerControls(bool val)
	{
		PlayerControlsZoom = val;
	}

	private void CameraZoomSet(bool val)
	{
		zoom = val;
	}

	private void Update()
	{
		float axis = cInput.GetAxis("Zoom");
		bool keyDown = cInput.GetKeyDown("Zoom Button");
		// A positive axis forces zoom in and a negative axis forces zoom out; the button toggles
		// only when the axis reads exactly zero.
		if (PlayerControlsZoom)
		{
			if (axis > 0f)
			{
				zoom = true;
			}
			else if (axis < 0f)
			{
				zoom = false;
			}
			else if (keyDown)
			{
				zoom = !zoom;
			}
		}
		float zoomedSize = UsedScreenHeight / (2 * ZoomValue);
		float fullSize = UsedScreenHeight / 2f;
		if (zoom)
		{
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, zoomedSize, 0.1f);
			// Lerp by 0.1 never reaches the target, so the size snaps once within 1 unit (360
			// toward 180 goes 342, 325.8, and so on).
			if (GetComponent<Camera>().orthographicSize < zoomedSize + 1f)
			{
				GetComponent<Camera>().orthographicSize = zoomedSize;
			}
		}
		else
		{
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, fullSize, 0.1f);
			if (GetComponent<Camera>().orthographicSize > fullSize - 1f)
			{
				GetComponent<Camera>().orthographicSize = fullSize;
			}
		}
	}
}
