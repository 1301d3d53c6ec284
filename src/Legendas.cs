/*
 * Shows subtitle text on a UI Text whenever a DisplayText message arrives. The text fades in over
 * fadeTime, holds for three seconds, then fades out. Overlapping requests queue behind the active
 * one through the ativa flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Legendas : MonoBehaviour {


	private Text text;
	private Color shownColor;
	private Color hiddenColor;

	private bool ativa;

	private float fadeTime = 0.25f;

	void Awake()
	{
		BaseBehavior.AddListener(gameObject, "DisplayText");
	}
	
	void DisplayText(string txt)
	{
		StartCoroutine(displaytxt(txt));
	}

	IEnumerator displaytxt(string texto)
	{
		float time = 0;

		// Every waiting call resumes once ativa clears, but the first one to run sets it again and
		// holds the others back.
		while (ativa)
			yield return null;

		ativa = true;

		text.text = texto;
		text.color = hiddenColor;

		while (time <= fadeTime)
		{
			float perc = time/fadeTime;
			text.color = Color.Lerp (hiddenColor, shownColor, perc);
			yield return null;
			time+=Time.deltaTime;
		}

		text.color = shownColor;

		yield return new WaitForSeconds(3);
		time = 0;
		
		while (time <= fadeTime)
		{
			float perc = time/fadeTime;
			text.color = Color.Lerp (shownColor, hiddenColor, perc);
			yield return null;
			time+=Time.deltaTime;
		}
		
		text.color = hiddenColor;
		ativa = false;
	}

	void Start () {
		text = GetComponent<Text>();
		text.text = string.Empty;

		// The color set on the Text in the editor is the shown color, and hidden is the same color
		// with zero alpha.
		shownColor = text.color;
		hiddenColor = new Color(shownColor.r, shownColor.g, shownColor.b, 0);
	}
}
