/*
 * When the object starts, shadow casting and receiving are turned on for the SpriteRenderers on
 * this object and its active children.
 */
using UnityEngine;

public class AtivaSpriteShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
		SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>();
		
		foreach(SpriteRenderer s in sprites)
		{
			s.castShadows = true;
			s.receiveShadows = true;
		}
		
	}
	
	
}
