using System.Collections.Generic;
using UnityEngine;

public class BaseBehavior : MonoBehaviour
{
	private static Dictionary<string, List<GameObject>> listeners = new Dictionary<string, List<GameObject>>();

	public static void AddListener(GameObject go, string method)
	{
		List<GameObject> value = null;
		if (listeners.TryGetValue(method, out value))
		{
			value.Add(go);
			return;
		}
		value = new List<GameObject>();
		value.Add(go);
		listeners.Add(method, value);
	}

	public static void RemoveListener(GameObject go, string method)
	{
		List<GameObject> value = null;
		if (listeners.TryGetValue(method, out value))
		{
			value.Remove(go);
		}
	}

	public static void MySendMessage(string method, object param, Component Sender)
	{
		List<GameObject> value;
		if (listeners.TryGetValue(method, out value))
		{
			foreach (GameObject item in value)
			{
				item.BroadcastMessage(method, param, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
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
			Debug.Log(string.Empty + listener.Key + " = " + text);
		}
	}

	public static void ClearListeners()
	{
		listeners.Clear();
	}
}
