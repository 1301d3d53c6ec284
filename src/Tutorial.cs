using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public string text;
	
	private TriggerZone tz;
	
	public Image tutorial1;
	public Image tutorial2;

	void Start () {

		tz = GetComponent<TriggerZone>();
		
		tz.OnEnter += HandleOnEnter;
	}
	
	private void HandleOnEnter(int param) {
		StartCoroutine(inicio());
	}

	IEnumerator inicio () {
		Color hiddenColor = new Color(1,1,1, 0);
		Color shownColor = new Color(1,1,1, 1);
		Vector3 escala1 = new Vector3(0,0,0);
		Vector3 escala2 = new Vector3(1,1,1);
		
		tutorial1.enabled = true;
		// tutorial2 stays disabled until tutorial1 has finished, so only one image is drawn at a
		// time.
		tutorial2.enabled = false;
		
		tutorial1.color = hiddenColor;
		tutorial2.color = hiddenColor;
		
		float t = 0;
		float tm = .5f;
		// perc = t / 0.5 runs from 0 to just under 1, so t = 0.25 gives half alpha and half scale.
		// The lines after the loop snap to the exact end values because the last frame usually
		// stops short.
		while (t <= tm) {
			float perc = t / tm;
			tutorial1.color = Color.Lerp(hiddenColor, shownColor, perc);
			tutorial1.transform.localScale = Vector3.Lerp(escala1, escala2, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
	
		tutorial1.color = shownColor;
		tutorial1.transform.localScale = escala2;
		
		yield return new WaitForSeconds(4);
		
		t = 0;
		tm = .5f;
		while (t <= tm) {
			float perc = t / tm;
			tutorial1.color = Color.Lerp(shownColor, hiddenColor, perc);
			tutorial1.transform.localScale = Vector3.Lerp(escala2, escala1, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
		
		tutorial1.color = hiddenColor;
		tutorial1.transform.localScale = escala1;
		
		tutorial1.enabled = false;
		tutorial2.enabled = true;
		
		t = 0;
		tm =.5f;
		while (t <= tm) {
			float perc = t / tm;
			tutorial2.color = Color.Lerp(hiddenColor, shownColor, perc);
			tutorial2.transform.localScale = Vector3.Lerp(escala1, escala2, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
	
		tutorial2.color = shownColor;
		tutorial2.transform.localScale = escala2;
		
		yield return new WaitForSeconds(4);
		
		t = 0;
		// The last fade-out is slower: at t = 0.75 of 1.5 s, tutorial2 is at half alpha and half
		// scale.
		tm = 1.5f;
		while (t <= tm) {
			float perc = t / tm;
			tutorial2.color = Color.Lerp(shownColor, hiddenColor, perc);
			tutorial2.transform.localScale = Vector3.Lerp(escala2, escala1, perc);
			
			yield return null;
			
			t+=Time.deltaTime;
		}
		
		tutorial2.color = hiddenColor;
		tutorial2.transform.localScale = escala1;
		
		tutorial2.enabled = false;
		
		yield return new WaitForSeconds (1);
		
		BaseBehavior.MySendMessage("DisplayText", "What's this...?", this);
		
		yield return new WaitForSeconds (4);
		
		BaseBehavior.MySendMessage("DisplayText", "Where am I?", this);
		
		yield return new WaitForSeconds (3);
		
		BaseBehavior.MySendMessage("DisplayText", "My Head hurts...", this);
		
		yield return new WaitForSeconds (2);
		
		BaseBehavior.MySendMessage("CameraDoPixelize", 1f, this);
	}
}
