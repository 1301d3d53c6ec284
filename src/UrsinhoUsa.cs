/*
 * Reacts once to the PlayerActionBase action on this object. It plays sfx and fades the sprite to
 * clear over 2 s, then destroys the object, while itemToSpawn appears at spawnPoint after 1 s.
 */
using UnityEngine;
using System.Collections;

public class UrsinhoUsa : MonoBehaviour {
	
	public AudioClip sfx;
	
	private AudioSource audio;
	
	public GameObject itemToSpawn;
	
	public Transform spawnPoint;
	
	private PlayerActionBase pab;
	private SpriteRenderer sp;
	
	private bool usou;
	
	void Start () {
		audio = GetComponent<AudioSource>();
		sp = GetComponent<SpriteRenderer>();
		pab = GetComponent<PlayerActionBase>();
		pab.OnPlayerAction += HandleOnPlayerAction;
	}
	
	private void HandleOnPlayerAction() {
		if(usou) {
			return;
		}
		
		usou = true;
		
		audio.PlayOneShot(sfx);
		StartCoroutine(usouitem());
		
		// The 1 s delay comes before the 2 s fade ends and the object is destroyed. "CriaItem" is
		// looked up by name, so renaming that method breaks this call without a compile error.
		Invoke ("CriaItem", 1);
	}
	
	private void CriaItem() {
		Instantiate(itemToSpawn, spawnPoint.position, Quaternion.identity);
	}
	
	IEnumerator usouitem() {
		
		float t = 0;
		const float tm = 2;
		
		Color a = new Color (1,1,1, 1);
		Color b = new Color (1,1,1, 0);
		
		while (t <= tm) {
			
			float perc = t / tm;
			sp.color = Color.Lerp(a, b, perc);
			
			
			yield return null;
			
			t+=Time.deltaTime;
		}
		
		
		sp.color = b;
		Destroy(gameObject);
		
		
	}
}
