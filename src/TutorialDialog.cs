/*
 * Shows a dialog image with text for a few seconds whenever DisplayTutorial is called. Awake
 * registers this object with BaseBehavior.AddListener under "DisplayTutorial", and Start hides the
 * image at zero scale. Each call sets the text and restarts the tutorial coroutine, which fades in
 * over 0.2 s, waits 6 s, then fades out. FadeIn and FadeOut share FadeValue, so a message that
 * arrives mid fade-out grows back from the current size.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialDialog : MonoBehaviour {
	
	private Image img1;
	
	private Text texto;
	
	private float FadeValue = 0;
	
	void Start () {
		img1 = GetComponent<Image>();
		texto = transform.Find("Text").GetComponent<Text>();
		FadeValue = 0;
		img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		img1.enabled = false;
	}
	
	void Awake() {
		BaseBehavior.AddListener(gameObject, "DisplayTutorial");
	}
	
	public void DisplayTutorial(string txt){
		
		texto.text = txt;
		// Restarting by name drops the pending 6 s wait of an earlier message, so the new text
		// gets its full display time.
		StopCoroutine("tutorial");
		StartCoroutine("tutorial");	
	}
	
	IEnumerator tutorial() {
		
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeIn");
		
		yield return new WaitForSeconds(6);
		
		
		StartCoroutine("FadeOut");
		
	}
	
	
	IEnumerator FadeIn() {
		
		img1.enabled = true;
		
		img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		
		float currentPerc = FadeValue;
		float fadeTime = .2f;
		
		while (currentPerc <= 1){
			// Alpha is eased through Tools.quartIn, while the scale grows linearly with FadeValue.
			img1.color = new Color(img1.color.r,img1.color.g,img1.color.b, Tools.quartIn(currentPerc));
			texto.color = new Color(texto.color.r,texto.color.g,texto.color.b, Tools.quartIn(currentPerc));
			yield return null;
			currentPerc += Time.deltaTime / fadeTime;
			FadeValue = currentPerc;
			img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		}
		img1.color = new Color(img1.color.r,img1.color.g,img1.color.b, 1);
		texto.color = new Color(texto.color.r,texto.color.g,texto.color.b,1);
		FadeValue = 1;
		img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		
	}
	
	IEnumerator FadeOut() {
		
		img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		
		float currentPerc = FadeValue;
		float fadeTime = .2f;
		
		// This half second adds to the 6 s wait in tutorial, so the dialog stays fully visible for
		// about 6.5 s.
		yield return new WaitForSeconds(.5f);
		
		while (currentPerc >= 0){
			img1.color = new Color(img1.color.r,img1.color.g,img1.color.b, Tools.quartIn(currentPerc));
			texto.color = new Color(texto.color.r,texto.color.g,texto.color.b,Tools.quartIn(currentPerc));
			yield return null;
			currentPerc -= Time.deltaTime / fadeTime;		
			FadeValue = currentPerc;
			img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		}
		img1.color = new Color(img1.color.r,img1.color.g,img1.color.b, 0);
		texto.color = new Color(texto.color.r,texto.color.g,texto.color.b, 0);
		FadeValue = 0;
		img1.rectTransform.localScale = new Vector3(FadeValue,FadeValue,1);
		
		img1.enabled = false;
		
	}
}
