/*
 * Keeps a static registry from message names to game objects, and delivers a named message by
 * broadcasting it to each registered object and its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseBehavior : MonoBehaviour
{
	/// <summary>
	/// Because the registry is static, entries are dropped only by RemoveListener or
	/// ClearListeners.
	/// </summary>
	private static Dictionary<string, List<GameObject>> listeners = new Dictionary<string, List<GameObject>>();

	public static void AddListener(GameObject go, string method)
	{
		List<GameObject> objects = null;
		// Adding the same object twice lists it twice, so it receives each message twice.
		if (listeners.TryGetValue(method, out objects))
		{
			objects.Add(go);
			return;
		}
		objects = new List<GameObject>();
		objects.Add(go);
		listeners.Add(method, objects);
	}

	public static void RemoveListener(GameObject go, string method)
	{
		List<GameObject> objects = null;
		if (listeners.TryGetValue(method, out objects))
		{
			objects.Remove(go);
		}
	}

	public static void MySendMessage(string method, object param, Component Sender)
	{
		List<GameObject> objects;
		if (listeners.TryGetValue(method, out objects))
		{
			foreach (GameObject item in objects)
			{
				// DontRequireReceiver lets objects without a matching method be skipped without an
				// error.
				item.BroadcastMessage(method, param, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// Only an unregistered name logs a warning; a registered name whose list has been
			// emptied sends nothing silently.
			Debug.LogWarning("Mensagem não cadastrada: " + method);
		}
	}

	public static void PrintListeners()
	{
		foreach (KeyValuePair<string, List<GameObject>> listener in listeners)
		{
			string text = string.Empty;
			foreach (GameObject item in listener.Value)
			{
				text = text + item.gameObject.name + ", ";
			}
			Debug.Log(listener.Key + " = " + text);
		}
	}

	public static void ClearListeners()
	{
		listeners.Clear();
	}
}
