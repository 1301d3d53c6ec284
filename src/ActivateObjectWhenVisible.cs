/*
 * Keeps IsAlive in step with whether any camera currently sees this object's renderer; it starts
 * true.
 */
using UnityEngine;

public class ActivateObjectWhenVisible : MonoBehaviour 
{
		// Use this for initialization
		private void Start () {
	
		}
	
	public bool IsAlive = true;
    void OnBecameVisible()
    {
        IsAlive = true;
    }

    void OnBecameInvisible()
    {
        IsAlive = false;
    }
}
