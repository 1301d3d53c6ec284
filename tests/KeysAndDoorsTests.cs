/*
 * Tests a numbered door that refuses the player until enough keys are collected. Made counts the
 * prefab copies that get spawned. Door builds the door entity with audio, an animator, sounds, a
 * flash prefab, child entities detect and Barreira, and a spriteMsg label with a text child. The
 * main test walks the player to the door, to the key and back, logging PlayerKey and NumberedDoor
 * events into one string to check their order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Marks a prefab built by a test: each copy of it that wakes is listed.</summary>
public class Made : MonoBehaviour
{
	/// <summary>
	/// The list is shared across tests, and Prefab clears it, so only objects that wake after the
	/// latest Prefab call are counted.
	/// </summary>
	public static readonly List<GameObject> all = new List<GameObject>();

	void Awake() { all.Add(gameObject); }

	public static GameObject Prefab(string name)
	{
		all.Clear();
		GameObject go = new GameObject(name);
		go.AddComponent<Made>();
		return go;
	}

	/// <summary>
	/// Only names ending in (Clone), as Instantiate names copies, are kept, so the prefab itself is
	/// never counted even if it wakes.
	/// </summary>
	public static List<GameObject> Copies(string name) { return all.FindAll(g => g.name == name + "(Clone)"); }
}

public class KeysAndDoorsTests : Scene
{
	static NumberedDoor Door(int keys, bool opened)
	{
		DPEntity door = Entity("door", 100, 0);
		door.gameObject.AddComponent<AudioSource>();
		door.gameObject.AddComponent<Animator>();
		NumberedDoor d = door.gameObject.AddComponent<NumberedDoor>();
		d.numKeysToOpen = keys;
		d.opened = opened;
		d.sfx = new AudioClip();
		d.sfxAberta = new AudioClip();
		d.screenFlash = Made.Prefab("flash");
		// Both are 16x16 child entities at the door. When the door opens, Barreira's type is
		// expected to become empty.
		Entity("detect", 100, 0, 16, 16, door.transform);
		Entity("Barreira", 100, 0, 16, 16, door.transform);
		GameObject msg = Child(door.gameObject, "spriteMsg");
		msg.AddComponent<SpriteRenderer>();
		Child(msg, "text").AddComponent<TextMesh>();
		door.gameObject.AddComponent<DoorKeysPresentation>();
		return d;
	}

	[Fact]
	public void TheDoorRefusesThePlayerUntilHeCollectsTheKey()
	{
		new GameObject("cam").AddComponent<Camera>().gameObject.AddComponent<CamShake>();
		NumberedDoor door = Door(1, false);
		DPEntity key = Entity("key", 50, 0);
		key.gameObject.AddComponent<SpriteRenderer>();
		key.gameObject.AddComponent<ItemKey>();
		DPEntity player = Entity("player", 0, 0);
		PlayerKey keys = player.gameObject.AddComponent<PlayerKey>();
		keys.textfield = new GameObject("count").AddComponent<Text>();
		string seen = "";
		keys.OnCollect += () => seen += "key ";
		door.OnPlayerEnterTerminal += () => seen += "in ";
		door.OnPlayerExitTerminal += () => seen += "out ";
		door.OnOpenDoor += () => seen += "open ";
		AudioSource audio = door.GetComponent<AudioSource>();
		Transform label = door.transform.Find("spriteMsg");
		SpriteRenderer sp = label.GetComponent<SpriteRenderer>();
		Frames(1);

		// Reaching the door without a key plays sfx and logs shaking1. After 40 frames the label
		// is back at its local origin and shown fully opaque.
		player.transform.position = new Vector3(100, 0, 0);
		Frames(1);
		Assert.Equal(new[] { door.sfx }, audio.played);
		Assert.Contains("shaking1", log.ToString());
		Frames(40);
		Assert.Equal(Vector3.zero, label.localPosition);
		Assert.True(sp.enabled);
		Assert.Equal(1, sp.color.a);

		player.transform.position = new Vector3(50, 0, 0);
		Frames(40);
		Assert.False(sp.enabled);
		// Walking onto the key destroys it, raises numKeys to 1 and writes "1" to the text field.
		Assert.True(key == null);
		Assert.Equal(1, keys.numKeys);
		Assert.Equal("1", keys.textfield.text);

		player.transform.position = new Vector3(100, 0, 0);
		Frames(1);
		player.transform.position = Vector3.zero;
		Frames(20);
		// The second visit yields only in then open, with no out, so holding a key opens the door
		// on entry.
		Assert.Equal("in out key in open ", seen);
		Assert.Equal(door.sfxAberta, audio.played[1]);
		Assert.Equal("DoorOpen", door.GetComponent<Animator>().lastPlayed);
		// Opening empties the type of both the door and its barrier, plays sfxAberta second, runs
		// DoorOpen, spawns one flash and hides the label.
		Assert.Equal("", door.GetComponent<DPEntity>().type);
		Assert.Equal("", door.transform.Find("Barreira").GetComponent<DPEntity>().type);
		Assert.Single(Made.Copies("flash"));
		Assert.False(sp.enabled);
	}

	[Fact]
	public void ADoorMarkedOpenedOpensAtStart()
	{
		// A door marked opened opens on its first frame even though 3 keys are required.
		NumberedDoor door = Door(3, true);
		Frames(1);
		Assert.Equal("DoorOpen", door.GetComponent<Animator>().lastPlayed);
		Assert.Equal("", door.transform.Find("Barreira").GetComponent<DPEntity>().type);
	}
}
