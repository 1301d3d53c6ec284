using UnityEngine;
using System.Collections.Generic;

// geometria do poligono
public class Polygon
{
	// id do poligono
	public int id;

	// vertices do poligono na ordem antihorario
	public Vector3[] verts;
	// centro do poligono
	public Vector3 center;
	// normal do unico triangulo no poligono
	public Vector3 normal;

	// custo de ir pra o triangulo
	public float custo = 1.0f;

	// informação de pathfinding de A*

	// flag pra poligono uja possibilidades pra ser explorado já foram exploradas no algrotigmo de A*
	public bool  isInClosed;
	// Flag pra ver se poligono está no pool de possibilidades pra ser explorado
	public bool  isInOpen;

	// valores de pontuação do A*
	// valor da função F = G + H
	public float f;
	// Valor do caminho até o poligono
	public float g;
	// Valor heuristica do poligono até o destino
	public float h;

	// id do poligono que chegamos nele no algortimo de A*
	public int parent = -1;

	public List<Polygon> Adj = new List<Polygon>();
	// aresta de adjacencia
	public Dictionary<int, Vector3[]> AdjEdge = new Dictionary<int, Vector3[]>();

	public Polygon(int id, Vector3[] v, Vector3 n, float custo=1.0f)
	{
		this.id = id;
		this.verts = v;
		this.normal = n;
		this.custo = custo;

		// centro do poligono
		Vector3 c = Vector3.zero;

		foreach (Vector3 vert in v)
		{
			c += vert;
		}
		c /= v.Length;

		center = c;
	}
	public void ResetAStarData()
	{
		f = g = h = 0.0f;
		parent = -1;
		isInClosed = isInOpen = false;
	}

	// ponto contido no poligono
	public bool containsPoint(Vector3 p)
	{
		Vector3 v0=verts[2]-verts[0];
		Vector3 v1=verts[1]-verts[0];
		Vector3 v2=p-verts[0];
		
		float dot00 = Vector3.Dot(v0,v0);
		float dot01 = Vector3.Dot(v0,v1);
		float dot02 = Vector3.Dot(v0,v2);
		float dot11 = Vector3.Dot(v1,v1);
		float dot12 = Vector3.Dot(v1,v2);
		
		float invDenom = 1.0f / (dot00 * dot11 - dot01 * dot01);
		
		
		float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
		float v = (dot00 * dot12 - dot01 * dot02) * invDenom;
		return (u >= 0) && (v >= 0) && (u + v < 1);
	}
}

public class PolygonAdj
{
	public int	p0, p1;
	public Vector3[] edge;

	public PolygonAdj(int a, int b, Vector3 edge1, Vector3 edge2)
	{
		p0 = a;
		p1 = b;
		edge = new Vector3[2];
		edge[0] = edge1;
		edge[1] = edge2;
	}
}
