/*
 * Checks that DPStaticImage builds a quad sized to its texture, with a cutout material and a pixel
 * mask offset by MaskOffsetX. It also checks that turning on normal maps swaps in a bumped
 * specular shader. Host resources supply the normal and specular textures for rock only; sand has
 * none.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ImageTests : Scene
{
	static Texture2D Tex(string name, Color c)
	{
		Texture2D t = new Texture2D(4, 2) { name = name };
		t.SetPixels(Enumerable.Repeat(c, 8).ToArray());
		return t;
	}

	static DPStaticImage Image(string name)
	{
		DPStaticImage img = new GameObject(name).AddComponent<DPStaticImage>();
		img.drawTexture = Tex(name + "_level2", Color.white);
		img.maskTexture = Tex("mask", Color.white);
		img.MaskOffsetX = 3;
		img.layer = 5;
		return img;
	}

	static Texture2D Bump(DPStaticImage img)
	{
		return (Texture2D)img.GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_BumpMap");
	}

	[Fact]
	public void AStaticImageShowsItsTextureOnAQuadWithItsMaskAndNormalMap()
	{
		Host.AddResource(Tex("rock_normal", Color.blue));
		Host.AddResource(Tex("rock_spec", new Color(0.5f, 0, 0, 1)));
		DPStaticImage img = Image("rock"), bare = Image("sand");
		Frames(1);

		Material m = img.GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal("DP/Cutout/Diffuse", m.shader.name);
		Assert.Same(img.drawTexture, m.mainTexture);
		// Vertex 3 is the far corner of a 4x2 quad, the size of the 4x2 texture, at z 0.005.
		Assert.True(new Vector3(4, 2, 0.005f) == img.GetComponent<MeshFilter>().sharedMesh.vertices[3]);
		Assert.Equal(3, ((PixelMask)img.GetComponent<DPEntity>().mask).x);

		foreach (DPStaticImage i in new[] { img, bare })
		{
			i.useNormalMaps = true;
			i.SendMessage("OnWillRenderObject");
		}
		m = img.GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal("DP/Cutout/Bumped Specular", m.shader.name);
		// At (3, 1) the bump texture holds the normal map's blue, with the specular map's 0.5 red
		// as its alpha.
		Assert.Equal(new Color(0, 0, 1, 0.5f), Bump(img).GetPixel(3, 1));
		// Without resources, sand gets a bump texture 1 pixel wide and a log line naming
		// sand_level2_normal.
		Assert.Equal(1, Bump(bare).width);
		Assert.Contains("Normalmap não encontrado: sand_level2_normal", log.ToString());
		Texture2D other = Tex("other", Color.red);
		img.SetTexture(other);
		Assert.Same(other, m.GetTexture("_MainTex"));
	}
}
