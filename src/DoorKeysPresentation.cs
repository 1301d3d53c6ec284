/*
 * Shows and hides a message sprite as the player enters or leaves a door's terminal, driven by
 * events from the NumberedDoor on the same object. Entering fades the sprite's alpha and scale
 * together up to 1, then Update pulses its scale; leaving or opening the door fades both back to 0
 * and disables it. Each handler stops both fades before starting one, so a reversal resumes from
 * the shared FadeValue.
 */
using UnityEngine;
using System.Collections;

public class DoorKeysPresentation : MonoBehaviour {


	private NumberedDoor dk;
	private SpriteRenderer spTxt;
	float bouncePeriod = 1f;

	DPEntity dpe;

	// Use this for initialization
	void Awake () {
		spTxt = transform.Find ("spriteMsg").GetComponent<SpriteRenderer>();
		dpe = transform.Find("Barreira").GetComponent<DPEntity>();
		dk = GetComponent<NumberedDoor>();
		dk.OnPlayerEnterTerminal += HandleOnPlayerEnter;
		dk.OnPlayerExitTerminal += HandleOnPlayerExit;
		dk.OnOpenDoor += HandleOnDoorOpen;
	}

	void HandleOnDoorOpen (){
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeOut");
		dpe.type = string.Empty;

	}

	void HandleOnPlayerExit (){
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeOut");
	}

	void HandleOnPlayerEnter (){
		// Once the door is open, entering never shows the message again.
		if (dk.opened) return;
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeIn");
	}

	bool bounce;
	float bounceTimer;
	float FadeValue;
	// Update is called once per frame
	void Update () {
		if (dk.opened) return;
		if (bounce){
			bounceTimer += Time.deltaTime;
			if (bounceTimer > bouncePeriod){
				// Wraps the timer so cycleFloat stays within 0 to 1; with a period of 1, a timer
				// of 1.1 becomes 0.1.
				bounceTimer -= bouncePeriod;
			}
			float cycleFloat = bounceTimer / bouncePeriod;
			// Adds an offset of up to ±0.5, so a full-size sprite's scale swings between 0.5 and
			// 1.5 each period.
			float transformModifier = Mathf.Sin(cycleFloat * Mathf.PI * 2) * 0.5f;
			spTxt.transform.localScale = new Vector3(FadeValue + transformModifier, FadeValue + transformModifier, 0f);
		}
	}


	IEnumerator FadeIn(){
		bounceTimer = 0f;
		spTxt.enabled = true;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		float currentPerc = FadeValue; 
		float fadeTime = 0.2f; 
		while (currentPerc <= 1f) { 
			spTxt.color= new Color(1f, 1f, 1f, currentPerc);
			yield return null;
			// With fadeTime 0.2, a fade from 0 lasts about 0.2 seconds, and one starting from 0.5
			// lasts about 0.1.
			currentPerc += Time.deltaTime / fadeTime;
			FadeValue = currentPerc;
			spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		} 
		spTxt.color= new Color(1f, 1f, 1f, 1);
		FadeValue = 1f;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		bounce = true;
	}

	IEnumerator FadeOut() { 
		bounce = false;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		float currentPerc = FadeValue; 
		float fadeTime = 0.2f; 
		while (currentPerc >= 0) { 
			spTxt.color= new Color(1f, 1f, 1f, currentPerc);
			yield return null;
			currentPerc -= Time.deltaTime / fadeTime;
			FadeValue = currentPerc;
			spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		} 
		// The loop overshoots past 0, so the final values are set exactly here.
		spTxt.color= new Color(1f, 1f, 1f, 0);
		FadeValue = 0f;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0f);
		spTxt.enabled = false;
	}
}
