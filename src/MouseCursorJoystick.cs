using UnityEngine;

/// <summary>The painting cursor on the pixel-art camera.</summary>
public class MouseCursorJoystick : MonoBehaviour
{
	public bool Ativo()
	{
		return true;
	}

	public string GetJoyButton()
	{
		return "Paint";
	}

	public Vector3 MousePos()
	{
		return Vector3.zero;
	}
}
