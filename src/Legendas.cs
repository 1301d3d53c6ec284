using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Legendas : MonoBehaviour {


	private Text text;
	private Color a;
	private Color b;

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

		while (ativa)
			yield return null;

		ativa = true;

		text.text = texto;
		text.color = b;

		while (time <= fadeTime)
		{
			float perc = time/fadeTime;
			text.color = Color.Lerp (b, a, perc);
			yield return null;
			time+=Time.deltaTime;
		}

		text.color = a;

		yield return new WaitForSeconds(3);
		time = 0;
		
		while (time <= fadeTime)
		{
			float perc = time/fadeTime;
			text.color = Color.Lerp (a, b, perc);
			yield return null;
			time+=Time.deltaTime;
		}
		
		text.color = b;
		ativa = false;
	}

	void Start () {
		text = GetComponent<Text>();
		text.text = string.Empty;

		a = text.color;
		b = new Color(a.r, a.g, a.b, 0);
	}
}
