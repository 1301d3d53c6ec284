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
		GetComponent<Camera>().orthographicSize = UsedScreenHeight / (float)(2 * ZoomValue);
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
		float num = UsedScreenHeight / (float)(2 * ZoomValue);
		float num2 = UsedScreenHeight / 2f;
		if (zoom)
		{
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, num, 0.1f);
			if (GetComponent<Camera>().orthographicSize < num + 1f)
			{
				GetComponent<Camera>().orthographicSize = num;
			}
		}
		else
		{
			GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, num2, 0.1f);
			if (GetComponent<Camera>().orthographicSize > num2 - 1f)
			{
				GetComponent<Camera>().orthographicSize = num2;
			}
		}
	}
}
