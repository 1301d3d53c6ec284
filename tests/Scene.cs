/*
 * Resets Host and the BaseBehavior listener list before every test, because xUnit builds a new
 * instance for each test. It also sends Console output into log so tests can assert on printed
 * text. The assembly attribute runs tests one at a time, since these resets touch static state
 * that all tests share. Frames steps Host at a fixed step, 60 a second by default.
 */
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene: the stand-in cleared and the message bus empty.</summary>
public abstract class Scene
{
	protected readonly StringWriter log = new StringWriter();

	protected Scene()
	{
		Host.Clear();
		BaseBehavior.ClearListeners();
		System.Console.SetOut(log);
	}

	protected static void Frames(int count, float step = 1f / 60f)
	{
		for (int i = 0; i < count; i++)
			Host.Step(step);
	}

	protected static DPEntity Entity(string type, float x, float y, int width = 16, int height = 16, Transform parent = null)
	{
		DPEntity e = new GameObject(type).AddComponent<DPEntity>();
		e.type = type;
		e.width = width;
		e.height = height;
		e.transform.parent = parent;
		e.transform.position = new Vector3(x, y, 0);
		return e;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
}
