using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Walks its entity along paths planned on the navigation mesh of the object that navMesh names.
/// </summary>
[RequireComponent(typeof(DPEntity))]
public class DPPathfinder : MonoBehaviour
{
	public MeshFilter navMesh;
	public float speed = 60f;
	public bool ReachedTarget;

	private PathFinding pathFinding;
	private LinkedList<Vector3> path;
	private DPEntity entity;

	void Awake()
	{
		entity = GetComponent<DPEntity>();
		pathFinding = new PathFinding(navMesh.sharedMesh);
	}

	/// <summary>
	/// Plans from the entity to x, y. near: an entity off the mesh starts from the triangle whose
	/// centre is nearest; draw: the planned path is drawn (Debug lines). No path, no move.
	/// </summary>
	public void GoTo(float x, float y, bool near, bool draw)
	{
		path = pathFinding.GetPath(entity.x, entity.y, x, y, null, near);
		ReachedTarget = false;
		if(path == null)
			return;
		if(draw)
			pathFinding.DrawPath(path, Color.green);
		path.RemoveFirst();
	}

	public void UpdatePath()
	{
		Vector3 desloc = Vector3.zero;
		UpdatePath(ref desloc);
	}

	/// <summary>Moves the entity speed * deltaTime along the path; desloc is the move made.</summary>
	public void UpdatePath(ref Vector3 desloc)
	{
		desloc = Vector3.zero;
		if(path == null || ReachedTarget)
			return;
		Vector3 start = new Vector3(entity.x, entity.y, 0f);
		Vector3 pos = start;
		float step = speed * Time.deltaTime;
		while(path.Count > 0)
		{
			float dist = Vector3.Distance(pos, path.First.Value);
			pos = Vector3.MoveTowards(pos, path.First.Value, step);
			if(dist > step)
				break;
			step -= dist;
			path.RemoveFirst();
		}
		desloc = pos - start;
		entity.MoveBy(desloc.x, desloc.y);
		ReachedTarget = path.Count == 0;
	}
}
