// Replacement for the cInput input manager, which can't be had: actions and axes by name, read from
// the Unity stand-in's input that the host holds.
using UnityEngine;

public static class cInput
{
	public static bool GetKey(string action) { return Input.GetButton(action); }
	public static bool GetKeyDown(string action) { return Input.GetButtonDown(action); }
	public static bool GetKeyUp(string action) { return Input.GetButtonUp(action); }
	public static float GetAxis(string axis) { return Input.GetAxis(axis); }
}
