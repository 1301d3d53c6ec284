// Stand-in for the Unity engine's rendering, audio and animation: plain records with no output
// (a texture is a real pixel buffer; an audio source and an animator record what they were asked
// to play).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32, RGBA32 }

	public enum FilterMode { Point, Bilinear }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The ray into the scene under a screen point, for an orthographic camera looking along +z.</summary>
		public Ray ScreenPointToRay(Vector3 screen)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 offset = new Vector3((screen.x - Screen.width / 2f) * unit, (screen.y - Screen.height / 2f) * unit, 0f);
			return new Ray(transform.position + transform.rotation * offset, transform.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public int sortingOrder;
		public bool castShadows, receiveShadows;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class Shader : Object
	{
		/// <summary>
		/// Returns a new shader for any name, whereas Unity returns null when no shader of that
		/// name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Out-of-range coordinates are clamped to the edge; Unity clamps or repeats them by the
		/// texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.RoundToInt(Mathf.Clamp(y, 0, height - 1)) * width + Mathf.RoundToInt(Mathf.Clamp(x, 0, width - 1))]; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { pixels = colors.Select(c => (Color)c).ToArray(); }
		/// <summary>
		/// Does nothing, whereas in Unity this uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture { width = width, height = height }; }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, panStereo, maxDistance = 500f;
		public bool loop, playOnAwake = true, isPlaying;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;

		/// <summary>Every clip that this source was asked to play, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		/// <summary>Every clip that PlayClipAtPoint was asked to play, with its point.</summary>
		public static readonly List<KeyValuePair<AudioClip, Vector3>> playedAtPoint = new List<KeyValuePair<AudioClip, Vector3>>();

		public void Play()
		{
			// isPlaying stays true until Stop is called, where Unity clears it when a non-looping
			// clip ends.
			isPlaying = true;
			played.Add(clip);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { played.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { playedAtPoint.Add(new KeyValuePair<AudioClip, Vector3>(clip, position)); }
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		/// <summary>The state that Play was last asked for.</summary>
		public string lastPlayed;

		public static int StringToHash(string name)
		{
			int hash = name.Aggregate(17, (h, ch) => unchecked(h * 31 + ch));
			names[hash] = name;
			return hash;
		}

		public void Play(string stateName) { lastPlayed = stateName; }
		/// <summary>
		/// Only hashes made by StringToHash can be played; any other throws KeyNotFoundException
		/// here, where Unity logs that the state was not found.
		/// </summary>
		public void Play(int stateNameHash) { lastPlayed = names[stateNameHash]; }
		public void SetInteger(string name, int value) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}
}
