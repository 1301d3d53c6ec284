using System;

using UnityEngine;

/*
	DPStaticImage - script component to create an unity editor independent image
*/
[RequireComponent (typeof(DPEntity))]
[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
[AddComponentMenu("DP/DP Static Image")]
[ExecuteInEditMode]
public class DPStaticImage : MonoBehaviour
{
	public int TextureWidth;
	public int TextureHeight;

	public Texture2D drawTexture;
	public Texture2D maskTexture;

	public int MaskOffsetX;
	public int MaskOffsetY;

	public int layer = 0;

	private Mesh mesh;
	private PixelMask mask;
	
	private bool _currentMaterialNormalmap = false;

	public bool useNormalMaps = false;
	
	private Material matDefault;

	private Material matNormalmap;
	
	private MeshRenderer rend;

	private float ZLayerOffset = 0.001f;
	
	public void SetTexture(Texture2D tex)
	{
		matDefault.mainTexture = tex;
		matNormalmap.SetTexture("_MainTex",tex);
	}
	
	// Use this for initialization
	void Awake ()
	{
		if(drawTexture==null)
			return;

		// pega componente de render
		rend = GetComponent<MeshRenderer>();
		
		// cria os novos materiais
		matDefault = new Material(Shader.Find("DP/Cutout/Diffuse"));
		
		matNormalmap = new Material(Shader.Find("DP/Cutout/Bumped Specular"));
		
		matDefault.mainTexture= drawTexture;
		matNormalmap.SetTexture("_MainTex",drawTexture);
		
		// pega o tamanho da textura
		TextureWidth = drawTexture.width;
		TextureHeight = drawTexture.height;

		/*
			normalmap e specularmap carregados de Resources
			o normalmap para ter um specular utilizamos seu alpha
			para isso antes misturamos os dois para termos um unico normalmap
		*/
		string texname = drawTexture.name.Split(new string[]{"_level"}, StringSplitOptions.None)[0];
		Texture2D normalmap = Resources.Load(texname+"_normal",typeof(Texture2D)) as Texture2D;
		Texture2D specularmap =  Resources.Load(texname+"_spec",typeof(Texture2D)) as Texture2D;
		
		if(normalmap==null)
		{
			Texture2D nt = new Texture2D(1,1, TextureFormat.ARGB32, false);
			nt.filterMode = FilterMode.Point;
			nt.SetPixels32(new Color32[] { new Color32(127,127,255,255) });
			nt.Apply(false, true);
			matNormalmap.SetTexture("_BumpMap",nt);
			Debug.LogWarning("Normalmap não encontrado: "+drawTexture.name+"_normal");
		}
		else
		{
			if(specularmap==null)
			{
				Debug.LogWarning("Specularmap não encontrado: spec_"+drawTexture.name);
			}

			// mistura o specularmap com o normalmap
			if(specularmap!=null)
			{
				Color[] nmColors = normalmap.GetPixels();
				Color[] smColors = specularmap.GetPixels();
				
				// garante que a imagem tem o mesmo tamanho
				if(nmColors.Length==smColors.Length)
				{
					for(int i=0; i<nmColors.Length; i++)
					{
						nmColors[i].a = smColors[i].r;
					}
					
					normalmap.SetPixels(nmColors);
					normalmap.Apply();
				}
			}
			else
			{
				// coloca tudo como sem specular
				Color[] nmColors = normalmap.GetPixels();
				for(int i=0; i<nmColors.Length; i++)
				{
					nmColors[i].a = 0;
				}
				
				normalmap.SetPixels(nmColors);
				normalmap.Apply();
			}

			matNormalmap.SetTexture("_BumpMap",normalmap);
		}

		// seta o material inicial
		if(useNormalMaps)
			rend.sharedMaterial = matNormalmap;
		else
			rend.sharedMaterial = matDefault;

		// pega o componente que desenha a imagem e seta o mesh como ele
		MeshFilter filter = GetComponent<MeshFilter>();
		
		mesh = new Mesh();
		filter.sharedMesh = mesh;

		SetupMesh();
	}
	
	void OnWillRenderObject()
	{
		// quando a camera muda de se usa normalmap ou nao, trocamos o material
		if(_currentMaterialNormalmap!=useNormalMaps)
		{
			_currentMaterialNormalmap = useNormalMaps;

			if(useNormalMaps)
				rend.sharedMaterial = matNormalmap;
			else
				rend.sharedMaterial = matDefault;
		}
	}
	
	public void Start ()
	{
		DPEntity dp = GetComponent<DPEntity>();
		if(dp!=null && maskTexture!=null)
		{
			dp.mask = mask = new PixelMask(maskTexture,MaskOffsetX, MaskOffsetY);
		}
	}
	
	private void SetupMesh()
	{
		// cria os atributos pra plotar a imagem
		Vector3[] vertices = new Vector3[4];
		float z = layer*ZLayerOffset;
		vertices[0] = new Vector3(0, 0, z);
		vertices[1] = new Vector3(TextureWidth, 0, z);
		vertices[2] = new Vector3(0, TextureHeight, z);
		vertices[3] = new Vector3(TextureWidth, TextureHeight, z);
		
		int[] tris = new int[6];
		// lower left triangle
		tris[0] = 0;
		tris[1] = 2;
		tris[2] = 1;
		// upper right triangle
		tris[3] = 2;
		tris[4] = 3;
		tris[5] = 1;
		
		Vector3[] normals = new Vector3[4];
		normals[0] = -Vector3.forward;
		normals[1] = -Vector3.forward;
		normals[2] = -Vector3.forward;
		normals[3] = -Vector3.forward;
		
		Vector2[] uv = new Vector2[4];
		uv[0] = new Vector2(0, 0);
		uv[1] = new Vector2(1, 0);
		uv[2] = new Vector2(0, 1);
		uv[3] = new Vector2(1, 1);
		
		Vector4[] tangents = new Vector4[4];
		tangents[0] = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);
		tangents[1] = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);
		tangents[2] = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);
		tangents[3] = new Vector4(1.0f, 0.0f, 0.0f, -1.0f);
		
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uv;
		mesh.triangles = tris;
		mesh.tangents = tangents;
	}
}
