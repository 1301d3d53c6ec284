using UnityEngine;

/// <summary>Camera effect: renders the image at 1/pixelize of its size, point-filtered (1 is off).</summary>
[RequireComponent(typeof(Camera))]
public class SimplePixelizer : MonoBehaviour
{
	public int pixelize = 1;

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		RenderTexture small = RenderTexture.GetTemporary(source.width / pixelize, source.height / pixelize);
		small.filterMode = FilterMode.Point;
		Graphics.Blit(source, small);
		Graphics.Blit(small, destination);
		RenderTexture.ReleaseTemporary(small);
	}
}
