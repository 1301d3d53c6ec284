using UnityEngine;

/// <summary>The painting cursor on the pixel-art camera.</summary>
public class MouseCursorJoystick : MonoBehaviour
{
	public bool ativo = true;
	public string joyButton = "Paint";

	public bool Ativo()
	{
		return ativo;
	}

	public string GetJoyButton()
	{
		return joyButton;
	}

	/// <summary>The world point under the cursor, through this camera, on the plane z = 0.</summary>
	public Vector3 MousePos()
	{
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		Plane plane = new Plane(Vector3.forward, Vector3.zero);
		float enter;
		return plane.Raycast(ray, out enter) ? ray.GetPoint(enter) : Vector3.zero;
	}
}
