/*
 * Counts collected keys and animates the on-screen counter. CollectedKey increments numKeys and
 * raises OnCollect, then fadeText shrinks textfield to nothing over 0.25 s, puts in the new count
 * and grows it back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerKey : MonoBehaviour {
	
	public event KeyEvent OnCollect;
	
	public delegate void KeyEvent();
	
	public Text textfield;
	public int numKeys;
	
	public void CollectedKey () {
		
		numKeys++;
		
		if (OnCollect != null) {
			OnCollect();
		}
		
		StartCoroutine(fadeText());
	}
	
	IEnumerator fadeText () {
		
		Vector3 a = new Vector3(1,1,1);
		Vector3 b = new Vector3(0,0,0);
		
		float t = 0;
		const float tm = 0.25f;
		
		while (t <= tm) {
			
			float perc = t / tm;
			textfield.transform.localScale = Vector3.Lerp(a, b, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
		
		textfield.transform.localScale = b;
		// The number changes only while the text is at zero scale, which hides the swap.
		textfield.text = numKeys.ToString();
		
		t = 0;
		
		while (t <= tm) {
			
			float perc = t / tm;
			textfield.transform.localScale = Vector3.Lerp(b, a, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
		
		textfield.transform.localScale = a;
	}
}
