/*
 * This uses the same queued-target flow as DoPathfind. Reached reports the pathfinder's
 * ReachedTarget flag.
 */
using UnityEngine;

[AddComponentMenu("DP2/Do PathFind2")]
[RequireComponent(typeof(DPPathfinder))]
public class DoPathfind2 : MonoBehaviour
{
	public Vector3 desloc = Vector3.zero;
	
	private float targetX, targetY;
	private bool setTarget;
	private DPPathfinder find;
	
	void Awake()
	{
		find = GetComponent<DPPathfinder>();
	}
	
	public bool Reached()
	{
		return find.ReachedTarget;
	}
	
	public void SetTarget(float x, float y)
	{
		this.targetX = x;
		this.targetY = y;
		this.setTarget = true;
	}
	
	public void Update()
	{
		if(find != null)
		{
			if(setTarget)
			{
				setTarget = false;
				find.GoTo(targetX, targetY, true, true);
			}
			// desloc is passed by ref, so UpdatePath can write this frame's displacement back into
			// the public field.
			find.UpdatePath(ref desloc);
		}
	}
}
