/*
 * A trigger volume that swaps the attractor of a FauxPlayerGravityBody on enter or on exit, each
 * side gated by its own flag. Assigning a null attractor stops the pull.
 */
using UnityEngine;
using UnityEngine.UI;

public class FauxGravitySwitch : MonoBehaviour {
	public bool OnEnterActive = false;
	public FauxGravityAttractor OnEnterSetAttractor;
	public bool OnExitActive = false;
	public FauxGravityAttractor OnExitSetAttractor;
	

	void OnTriggerEnter(Collider c)
	{
		if(OnEnterActive)
		{
			FauxPlayerGravityBody pl = c.gameObject.GetComponent<FauxPlayerGravityBody>();
			// Colliders whose object has no player gravity body are ignored.
			if(pl)
			{
				pl.m_Attractor = OnEnterSetAttractor;
			}
		}
	}
	
	void OnTriggerExit(Collider c)
	{
		if(OnExitActive)
		{
			FauxPlayerGravityBody pl = c.gameObject.GetComponent<FauxPlayerGravityBody>();
			if(pl)
			{
				pl.m_Attractor = OnExitSetAttractor;
			}
		}
	}
}
