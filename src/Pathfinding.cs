using UnityEngine;
using System.Collections.Generic;

public class PathFinding
{
	List<Polygon> polyList = new List<Polygon>();
	List<PolygonAdj> polyAdj = new List<PolygonAdj>();

	int maxIter = 100;

	Vector3 pAux1 = Vector3.zero;
	Vector3 pAux2 = Vector3.zero;

	public PathFinding(Mesh mesh)
	{
		if(mesh == null)
			return;
		ExtraiPoligonos(mesh);
		ExtraiAdjacencia();
	}

	void ExtraiPoligonos(Mesh mesh)
	{
		// pontos
		Vector3[] v = mesh.vertices;
		// normais
		Vector3[] n = mesh.normals;
		// triangulos. Como é uma malha de navegação toda ela é um triangulo
		int[] t = mesh.triangles;

		for (int i = 0; i < t.Length; i+=3)
		{
			Vector3[] p_tri = new Vector3[3];
			p_tri[0] = v[t[i]];
			p_tri[1] = v[t[i+1]];
			p_tri[2] = v[t[i+2]];
			// normal media do poligono
			Vector3 normal = (n[t[i]] + n[t[i+1]] + n[t[i+2]])/3.0f;

			polyList.Add(new Polygon(i/3, p_tri, normal));
		}
	}

	void ExtraiAdjacencia()
	{
		foreach (Polygon p0 in polyList)
		{
			foreach (Polygon p1 in polyList)
			{
				if(p0 == p1)
					continue;

				Vector3 p0_0 = p0.verts[0];
				Vector3 p0_1 = p0.verts[1];
				Vector3 p0_2 = p0.verts[2];

				Vector3 p1_0 = p1.verts[0];
				Vector3 p1_1 = p1.verts[1];
				Vector3 p1_2 = p1.verts[2];

				int v0 = (p0_0.Equals(p1_0) || p0_0.Equals(p1_1) || p0_0.Equals(p1_2)) ? 1 : 0;
				int v1 = (p0_1.Equals(p1_0) || p0_1.Equals(p1_1) || p0_1.Equals(p1_2)) ? 1 : 0;
				int v2 = (p0_2.Equals(p1_0) || p0_2.Equals(p1_1) || p0_2.Equals(p1_2)) ? 1 : 0;
				
				// eh adjacente
				if(v0+v1+v2 == 2)
				{
					Vector3 edge0 = Vector3.zero;
					Vector3 edge1 = Vector3.zero;
					if(v0 + v1 == 2)
					{
						edge0 = p0_0;
						edge1 = p0_1;
					}
					if(v2 + v1 == 2)
					{
						edge0 = p0_1;
						edge1 = p0_2;
					}
					if(v2 + v0 == 2)
					{
						edge0 = p0_2;
						edge1 = p0_0;
					}

					p0.Adj.Add(p1);
					p0.AdjEdge[p1.id] = new Vector3[] {edge0, edge1};

					polyAdj.Add(new PolygonAdj(p0.id, p1.id, edge0, edge1));
				}
			}
		}
	}

	public int FindPolygonInPosition(Vector3 p, bool near=false)
	{
		// primeiro verifica se o ponto esta dentro de um poligono
		foreach (Polygon pol in polyList)
		{
			if(pol.containsPoint(p))
				return pol.id;
		}

		if(near)
		{
			// segundo pega o poligono com o centro mais proximo
			float curr = float.MaxValue;
			int result = 0;
			for (int i = 0; i < polyList.Count; i++)
			{
				Vector3 vecDist = (polyList[i].center-p);
				float dist = Vector3.Dot(vecDist, vecDist);

				if(dist < curr)
				{
					curr =  dist;
					result = polyList[i].id;
				}
			}
			return result;
		}

		return -1;
	}

	// acha caminho em pontos
	public LinkedList<Vector3> GetPath(float x0, float y0, float x1, float y1, List<int> path=null, bool near=false)
	{
		pAux1.x = x0;
		pAux1.y = y0;
		pAux2.x = x1;
		pAux2.y = y1;
		// acha o poligono onde o ponto esta
		int p0 = FindPolygonInPosition(pAux1, near);
		int p1 = FindPolygonInPosition(pAux2, false);

		if(p0 == -1 || p1 == -1)
			return null;

		if(path == null)
			path = new List<int>();

		// acha o caminho nos poligonos e depois acha o caminho nos pontos
		if(!GetPathNode(p0, p1, path))
			return null;
		return FunnelAlgorithm(path, pAux1, pAux2);
	}

	bool GetPathNode(int start, int end, List<int> path)
	{
		// reseta estado do algoritmo de A*
		foreach (Polygon p in polyList)
		{
			p.ResetAStarData();
		}

		// implementação do algortimo de A*
		// o closed list é escrito na puprio poligono
		PriorityQueue<float, int> openlist = new PriorityQueue<float, int>();
		// comeca com o poligono inicial
		polyList[start].parent = -1;
		polyList[start].g = 0;
		polyList[start].h = Heuristic(start, end);
		polyList[start].f = polyList[start].g + polyList[start].h;
		polyList[start].isInOpen = true;
		openlist.Enqueue(start, polyList[start].f);

		int q;
		int curr;
		int iter = 0;

		// itera ate chegar no ponto final, ou ate acabar as possibilidades
		while(!openlist.IsEmpty)
		{
			if(iter > maxIter)
			{
				break;
			}

			// pega um poligono
			q = openlist.Dequeue();
			// retira da openList
			polyList[q].isInOpen = false;

			// chegamos ao fim??
			if(q == end)
			{
				break;
			}

			// itera sobre os poligonos adjacentes
			foreach (Polygon child in polyList[q].Adj)
			{
				curr = child.id;
				// valor do próximo poligono
				float g = Heuristic(q, curr) + polyList[curr].custo + polyList[q].g;

				// se ele ja esta no aberto ou no fechado e seu valor é melhorada ignora elel
				if((polyList[curr].isInOpen || polyList[curr].isInClosed) && polyList[curr].g <= g)
					continue;
				float oldF = polyList[curr].f;

				// atualiza valores do poligono
				polyList[curr].parent = q;
				polyList[curr].g = g;
				polyList[curr].h = Heuristic(curr, end);
				polyList[curr].f = polyList[curr].g + polyList[curr].h;

				// tira do fechado
				if(polyList[curr].isInClosed)
				{
					polyList[curr].isInClosed = false;
				}
				// coloca no poligono pra ser explorado depois
				if(!polyList[curr].isInOpen)
				{
					openlist.Enqueue(curr, polyList[curr].f);
					polyList[curr].isInOpen = true;
				}
				else
				{
					openlist.Replace(curr, oldF, polyList[curr].f);
				}
			}

			polyList[q].isInClosed = true;
		}

		// constrói o caminho negativo iterativamente
		int r = end;
		if(iter > maxIter)
			r = openlist.Dequeue();
		else if(r != start && polyList[r].parent == -1)
			return false;
		while(r != -1)
		{
			path.Insert(0, (r));
			r = polyList[r].parent;
		}

		return true;
	}
	float Heuristic(int a, int b)
	{
		Vector3 dist = polyList[a].center - polyList[b].center;

		return dist.magnitude;
	}

	// desenha o path finding navmesh
	public void DebugDraw()
	{
		foreach (Polygon p in polyList)
		{
			// desenha a normal do triangulo
			Debug.DrawLine(p.center, p.center + 10*p.normal, Color.yellow);
			Debug.DrawLine(p.center-2*Vector3.right, p.center+2*Vector3.right, Color.yellow);
			Debug.DrawLine(p.center-2*Vector3.up, p.center+2*Vector3.up, Color.yellow);

			Debug.DrawLine(p.verts[0], p.verts[1], Color.black);
			Debug.DrawLine(p.verts[1], p.verts[2], Color.black);
			Debug.DrawLine(p.verts[2], p.verts[0], Color.black);
		}
		// desenha as arestas de adjacência
		foreach (PolygonAdj adj in polyAdj)
		{
			Polygon p0 = polyList[adj.p0];
			Polygon p1 = polyList[adj.p1];
			Debug.DrawLine(p0.center, p1.center, Color.clear);
			Debug.DrawLine(adj.edge[0], adj.edge[1], Color.gray);
		}
	}

	public void DebugCaminho(List<int> path, Vector3 start, Vector3 dest)
	{
		if(path.Count > 1)
		{
			for (int i = 1; i < path.Count; i++)
			{
				Vector3[] edge = polyList[path[i-1]].AdjEdge[path[i]];
				Debug.DrawLine(edge[0], edge[1], Color.magenta);
			}
		}

		// desenha caminho passando pelos polygonos
		LinkedList<Vector3> cam1 = PolygonCenter(path, start, dest);
		// desenha caminho passando pelas arestas

		LinkedList<Vector3> cam2 = EdgeCenter(path, start, dest);
		
		LinkedList<Vector3>	cam3 = FunnelAlgorithm(path, start, dest);
		DrawPath(cam1, Color.blue);
		DrawPath(cam2, Color.red);
		DrawPath(cam3, Color.green);
	}

	public void DrawPath(LinkedList<Vector3> cam1, Color cor)
	{
		LinkedListNode<Vector3> curr = cam1.First;
		for (LinkedListNode<Vector3> i = cam1.First.Next; i!=null; i = i.Next)
		{
			Debug.DrawLine(curr.Value, i.Value, cor);
			curr = i;
		}
	}

	LinkedList<Vector3> PolygonCenter(List<int> path, Vector3 start, Vector3 dest)
	{
		if(path.Count <= 1)
		{
			LinkedList<Vector3> cam1 = new LinkedList<Vector3>();
			cam1.AddLast(start);
			cam1.AddLast(dest);
			return cam1;
		}
		if(path.Count > 1)
		{
			LinkedList<Vector3> cam1 = new LinkedList<Vector3>();
			cam1.AddLast(start);
			for (int i = 1; i < path.Count; i++)
			{
				cam1.AddLast(polyList[path[i]].center);
			}
			cam1.AddLast(dest);
			return cam1;
		}
		return null;
	}

	LinkedList<Vector3> EdgeCenter(List<int> path, Vector3 start, Vector3 dest)
	{
		if(path.Count <= 1)
		{
			LinkedList<Vector3> cam1 = new LinkedList<Vector3>();
			cam1.AddLast(start);
			cam1.AddLast(dest);
			return cam1;
		}
		if(path.Count > 1)
		{
			LinkedList<Vector3> cam1 = new LinkedList<Vector3>();
			cam1.AddLast(start);
			for (int i = 1; i < path.Count; i++)
			{
				Vector3[] edge = polyList[path[i-1]].AdjEdge[path[i]];
				Vector3 cam = (edge[0]+edge[1])*0.5f;
				cam1.AddLast(cam);
			}
			cam1.AddLast(dest);
			return cam1;
		}
		return null;
	}

	LinkedList<Vector3> FunnelAlgorithm(List<int> path, Vector3 start, Vector3 dest)
	{
		if(path.Count <= 1)
		{
			LinkedList<Vector3> cam1 = new LinkedList<Vector3>();
			cam1.AddLast(start);
			cam1.AddLast(dest);
			return cam1;
		}

		if(path.Count > 1)
		{
			// algoritmo de afunilamento
			Vector3[] L = new Vector3[path.Count+1];
			Vector3[] R = new Vector3[path.Count+1];

			L[0] = start;
			R[0] = start;

			// arestas de aresta do caminho
			for (int i = 1; i < path.Count; i++)
			{
				Vector3[] edge = polyList[path[i]].AdjEdge[path[i-1]];
				L[i] = edge[0];
				R[i] = edge[1];
			}

			L[path.Count] = dest;
			R[path.Count] = dest;
			LinkedList<Vector3> LPath = new LinkedList<Vector3>();

			Vector3 apex = start;
			if(path.Count <= 1)
			{
				LPath.AddLast(dest);
			}
			else
			{
				// adiciona começo
				LPath.AddLast(start);

				// pega as arestas direita e esquerda do algoritmo
				Vector3 pr = L[0];
				Vector3 pl = R[0];
				int l = 0;
				int r = 0;
				
				for (int i = 1; i < path.Count+1; i++)
				{
					// vai andar em cada vertice
					Vector3 vr1 = L[i];
					Vector3 vr2 = R[i];

					// o vertice esta no lado esquerdo?
					if(VectorSign(apex, pl, vr2) <= 0)
					{
						// o vertice esta do lado direito?
						// Nesse caso mantem a corda porque o poligono esta atras dos dois vetores
						if(apex.Equals(pl) || VectorSign(apex, pr, vr2) > 0)
						{
							// Nesse caso apertamos um corda
							pl = vr2;
							l = i;
						}
						else
						{
							// Nesse caso nos sobrepassamos a corda, temos que criar uma corda atras
							// a corda atras eh a que estava no vetor pr pra pl
							if(!LPath.Last.Value.Equals(pr))
							{
							LPath.AddLast(pr);
							}

							apex = pr;
							// voltamos pro ponto de vinculo onde tinha ocorrido as retas
							// tem que atualiar todos pra ficar como antes do problema
							int prevIndex = r;

							pl = pr;
							l   = prevIndex;
							r   = prevIndex;
							i   = prevIndex;
							continue;
						}
					}
					// a mesma coisa pra o outro lado
					if(VectorSign(apex, pr, vr1) >= 0)
					{
						if(apex.Equals(pr) || VectorSign(apex, pl, vr1) < 0)
						{
							pr = vr1;
							r = i;
						}
						else
						{
							if(!LPath.Last.Value.Equals(pl))
							{
								LPath.AddLast(pl);
							}

							apex = pl;

							int prevIndex = l;
							pr	= pl;
							l    = prevIndex;
							r    = prevIndex;
							i    = prevIndex;
							continue;
						}
					}
				}
				LPath.AddLast(dest);
				return LPath;
			}

		}
		return null;
	}
	float VectorSign(Vector3 a, Vector3 b, Vector3 c)
	{
		// Vai calcular o ponto do produto vetorial no z 
		// vai retornar um numero negativo quando a aresta mais proxima à direita
		// vai retornar um numero positivo quando a aresta mais proxima à esquerda
		// e vai retornar 0 quando ta em cima da aresta
		Vector3 vec1 = b-a;
		Vector3 vec2 = c-a;

		Vector3 cross = Vector3.Cross(vec1, vec2);
		return cross.z;
	}
}
