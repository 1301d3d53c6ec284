/*
 * Enables the SpriteRenderer on the same GameObject at start; Update does nothing.
 */
using UnityEngine;

public class LightEnable : MonoBehaviour {

	private SpriteRenderer sp;

	void Start () {
		sp = GetComponent<SpriteRenderer>();
		sp.enabled = true;
	}

	void Update () {
	
	}
}
