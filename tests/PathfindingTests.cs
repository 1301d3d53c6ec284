/*
 * Tests PathFinding over LMesh: paths across triangles straightened at the inner corner, and null
 * when an end lies off the mesh or the triangles are unconnected. It also covers the triangle
 * holding a point or, with the flag, the one with the nearest centre, and the priority queue's
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PathfindingTests : Scene
{
	// an L of three 100x100 squares, two triangles each, wound clockwise as the game's meshes are: the arms meet at (100, 100)
	public static Mesh LMesh()
	{
		Mesh m = new Mesh();
		m.vertices = new[] { new Vector3(0, 0), new Vector3(100, 0), new Vector3(200, 0), new Vector3(0, 100),
			new Vector3(100, 100), new Vector3(200, 100), new Vector3(0, 200), new Vector3(100, 200) };
		m.normals = new Vector3[8];
		// Triangles 0 and 1 make the bottom right square, 2 and 3 the bottom left, and 4 and 5 the
		// top left. This leaves the square from 100 to 200 on both axes empty.
		m.triangles = new[] { 1, 5, 2, 1, 4, 5, 0, 4, 1, 0, 3, 4, 3, 7, 4, 3, 6, 7 };
		return m;
	}

	[Fact]
	public void APathAroundTheInnerCornerIsStraightenedOnTheMesh()
	{
		PathFinding pf = new PathFinding(LMesh());
		List<int> tris = new List<int>();
		LinkedList<Vector3> path = pf.GetPath(180, 90, 90, 170, tris);
		Assert.Equal(new[] { new Vector3(180, 90), new Vector3(100, 100), new Vector3(90, 170) }, path);

		path = pf.GetPath(150, 10, 190, 50);
		Assert.Equal(new[] { new Vector3(150, 10), new Vector3(190, 50) }, path);
		// (150, 150) lies in the empty square, so the path is null in either direction.
		Assert.Null(pf.GetPath(180, 80, 150, 150));
		Assert.Null(pf.GetPath(150, 150, 180, 80));

		Mesh two = new Mesh();
		two.vertices = new[] { new Vector3(0, 0), new Vector3(0, 10), new Vector3(10, 0), new Vector3(20, 0), new Vector3(20, 10), new Vector3(30, 0) };
		two.normals = new Vector3[6];
		two.triangles = new[] { 0, 1, 2, 3, 4, 5 };
		// The two triangles share no edge, so the start's triangle cannot reach the end's.
		Assert.Null(new PathFinding(two).GetPath(2, 2, 22, 2));
	}

	[Fact]
	public void APointFindsTheTriangleHoldingItOrNearTheNearestCentre()
	{
		PathFinding pf = new PathFinding(LMesh());
		Assert.Equal(4, pf.FindPolygonInPosition(new Vector3(90, 170)));
		Assert.Equal(-1, pf.FindPolygonInPosition(new Vector3(190, 190)));
		// (210, 120) is off the mesh. Triangle 1's centre (133.3, 66.7) is about 93 away, against
		// about 97 for triangle 0's (166.7, 33.3).
		Assert.Equal(1, pf.FindPolygonInPosition(new Vector3(210, 120), true));
		Assert.Equal(5, pf.FindPolygonInPosition(new Vector3(-10, 300), true));
	}

	[Fact]
	public void APriorityQueueGivesTheLowestFirstAndEqualsInOrderOfArrival()
	{
		PriorityQueue<float, string> q = new PriorityQueue<float, string>();
		q.Enqueue("c", 0f);
		q.Enqueue("a", 1f);
		// Replace moves c from 0 to 3, so it comes out last. b1 and b2 tie at 2 and leave in
		// arrival order.
		q.Replace("c", 0f, 3f);
		q.Enqueue("b1", 2f);
		q.Enqueue("b2", 2f);
		string got = "";
		while (!q.IsEmpty)
			got += q.Dequeue() + " ";
		Assert.Equal("a b1 b2 c ", got);
	}
}
