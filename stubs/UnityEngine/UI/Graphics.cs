// Stand-in for Unity's UI (UnityEngine.UI): Text and Image as plain records.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Transform rectTransform { get { return transform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic { }
}
