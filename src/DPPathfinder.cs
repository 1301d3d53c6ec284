using UnityEngine;

/// <summary>Walks its entity along paths planned on a navigation mesh.</summary>
[RequireComponent(typeof(DPEntity))]
public class DPPathfinder : MonoBehaviour
{
	public bool ReachedTarget;

	public void GoTo(float x, float y, bool near, bool draw)
	{
	}

	public void UpdatePath()
	{
	}

	public void UpdatePath(ref Vector3 desloc)
	{
	}
}
