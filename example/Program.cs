// The start: does the host's part that a Unity scene would do. It builds one small level from the
// game's own components on the stand-in and plays it at 1/60 s a frame, one frame for each line of
// standard input; a line names the cInput actions held in that frame, separated by spaces.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static GameObject Box(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	static DPEntity Entity(string name, string type, Transform parent, float x, float y, int width, int height)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		DPEntity e = go.AddComponent<DPEntity>();
		e.type = type;
		e.width = width;
		e.height = height;
		e.originX = width / 2;
		return e;
	}

	/// <summary>The player, its feet at x, y, 16 x 32 pixels, its controller tuned in pixels.</summary>
	public static DPEntity Player(float x, float y)
	{
		DPEntity player = Entity("Player", "player", null, x, y, 16, 32);
		BoxCollider2D box = player.gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(16, 32);
		box.offset = new Vector2(0, 16);
		player.gameObject.AddComponent<Animator>();
		PlatformControllerPhysics controller = player.gameObject.AddComponent<PlatformControllerPhysics>();
		controller.gravity = -900f;
		controller.walkSpeed = 120f;
		controller.runSpeed = 240f;
		controller.jumpHeight = 48f;
		controller.wallJumpHeight = 48f;
		controller.wallJumpHorizontal = 60f;
		controller.maxVelocityY = 600f;
		return player;
	}

	public static void Main()
	{
		// ground: its top at y = 0
		Box("Ground", 400, -16, 1600, 32);

		// the player, feet at the ground's top
		DPEntity player = Player(0, 0);
		PlayerKey keys = player.gameObject.AddComponent<PlayerKey>();
		keys.textfield = new GameObject("KeysText").AddComponent<Text>();

		// a key to its right
		DPEntity key = Entity("Key", "key", null, 100, 8, 16, 16);
		key.gameObject.AddComponent<SpriteRenderer>();
		key.gameObject.AddComponent<ItemKey>();

		// further right, a door that needs one key
		DPEntity door = Entity("Door", "level", null, 300, 0, 32, 64);
		door.gameObject.AddComponent<AudioSource>();
		door.gameObject.AddComponent<Animator>();
		Entity("detect", string.Empty, door.transform, 300, 0, 64, 64);
		GameObject label = new GameObject("spriteMsg");
		label.transform.parent = door.transform;
		label.transform.localPosition = new Vector3(0, 80, 0);
		label.AddComponent<SpriteRenderer>();
		GameObject text = new GameObject("text");
		text.transform.parent = label.transform;
		text.AddComponent<TextMesh>();
		Entity("Barreira", "level", door.transform, 300, 0, 32, 64);
		NumberedDoor numbered = door.gameObject.AddComponent<NumberedDoor>();
		numbered.numKeysToOpen = 1;
		numbered.screenFlash = new GameObject("ScreenFlash");
		door.gameObject.AddComponent<DoorKeysPresentation>();

		// a rig follows the player inside the level's bounds; the camera below it shakes about it
		CameraBounds bounds = new GameObject("CameraBounds").AddComponent<CameraBounds>();
		bounds.transform.position = new Vector3(400, -32, 0);
		bounds.Width = 1600;
		bounds.Height = 480;
		GameObject rig = new GameObject("CameraRig");
		GameObject cam = new GameObject("Camera");
		cam.transform.parent = rig.transform;
		cam.AddComponent<Camera>();
		cam.AddComponent<AdjustZoom>();
		cam.AddComponent<CamShake>();
		CameraFollowTarget follow = rig.AddComponent<CameraFollowTarget>();
		follow.target = player.transform;
		follow.camBounds = bounds;

		int frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Hold(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			Host.Step(1f / 60f);
			frame++;
			Vector3 p = player.transform.position;
			Console.WriteLine("frame " + frame + ": player (" + p.x.ToString("0.0") + ", " + p.y.ToString("0.0") + ") keys " + keys.numKeys + " door " + (numbered.opened ? "open" : "closed"));
		}
	}
}
