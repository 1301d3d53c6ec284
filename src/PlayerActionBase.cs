/*
 * Shows a prompt sprite while the player stands on this object and raises OnPlayerAction when
 * "Use" is pressed there. Update polls dpe.Collide each frame and turns changes in overlap into
 * the enter and exit events. The handlers subscribed in Start run the FadeIn and FadeOut
 * coroutines, which share FadeValue so that one picks up where the other stopped. After the first
 * use, state becomes 1 and Update does nothing more.
 */
using System.Collections;
using UnityEngine;

public class PlayerActionBase : MonoBehaviour {
	
	
	public event ActionEvent OnPlayerEnterTerminal;
	public event ActionEvent OnPlayerExitTerminal;
	public event ActionEvent OnPlayerAction;
	
	public delegate void ActionEvent();
	
	private SpriteRenderer spTxt;
	private DPEntity dpe;
	
	private bool playerEntered;
	/// <summary>
	/// Set to 1 after the first use, and nothing here sets it back, so the prompt stays inert
	/// afterwards.
	/// </summary>
	private int state;
	
	private bool bounce;
	private float bouncePeriod = 1;
	private float bounceTimer;
	
	private float FadeValue = 0;
	
	public bool Ativo = true;
	
	void Start () {
		dpe = GetComponent<DPEntity>();
		// Needs a child named "spriteMsg" that holds a SpriteRenderer, because the fades and the
		// bounce all act on it.
		spTxt = transform.Find("spriteMsg").GetComponent<SpriteRenderer>();
		OnPlayerEnterTerminal += HandleOnPlayerEnterTerminal;
		OnPlayerExitTerminal += HandleOnPlayerExitTerminal;
	}
	
	void Update () {
		
		// Clearing Ativo closes the prompt once through the exit event if the player was inside,
		// then skips all detection until Ativo is set again.
		if (!Ativo) {
			if (playerEntered == true){
				Debug.Log("player saiu do item");
				if (OnPlayerExitTerminal != null) {
					OnPlayerExitTerminal();
				}
			}
			playerEntered = false;
			return;
		}
		
		if (state == 1) {
			return;
		}
		
		if (bounce)  {
			bounceTimer += Time.deltaTime;
			if(bounceTimer > bouncePeriod)  {
				bounceTimer = bounceTimer - bouncePeriod;
			}
			// Example with a 1 s period: a timer of 0.25 gives sin(π/2)·0.5 = 0.5, so at FadeValue
			// 1 the scale peaks at 1.5; at 0.75 it dips to 0.5.
			float cycle = (bounceTimer / bouncePeriod);
			float bounceValue = Mathf.Sin(cycle * Mathf.PI * 2) * 0.5f;
			spTxt.transform.localScale = new Vector3(FadeValue + bounceValue,FadeValue + bounceValue, 0); 
		}
		
		DPEntity player = dpe.Collide("player", dpe.x, dpe.y);
		
		if (playerEntered == true && player != null && cInput.GetKeyDown("Use")){
			Debug.Log("usou");
			state = 1;
			// Called directly rather than through the event, so the prompt fades out without
			// notifying OnPlayerExitTerminal subscribers.
			HandleOnPlayerExitTerminal();
			if (OnPlayerAction != null) {
				OnPlayerAction();
			}
		} else if (playerEntered == false && player != null){
			Debug.Log("player entrou no item");
			if (OnPlayerEnterTerminal != null) {
				OnPlayerEnterTerminal();
			}
			playerEntered = true;
		} else if (player == null){
			if (playerEntered == true){
				Debug.Log("player saiu do item");
				if (OnPlayerExitTerminal != null) {
					OnPlayerExitTerminal();
				}
			}
			playerEntered = false;
		}
		
	}
	
	private void HandleOnPlayerExitTerminal() {
		// Both fades are stopped before one starts, so they never write FadeValue at the same
		// time; stopping by name works because they are also started by name.
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeOut");
	}
	
	private void HandleOnPlayerEnterTerminal() {
		
		StopCoroutine("FadeOut");
		StopCoroutine("FadeIn");
		StartCoroutine("FadeIn");
	}
	
	IEnumerator FadeIn() {
		
		bounceTimer = 0;
		spTxt.enabled = true;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		
		// Starts from the current FadeValue, so an interrupted fade continues from that alpha and
		// scale; at 60 fps each frame adds about 0.083.
		float currentPerc = FadeValue;
		float fadeTime = 0.2f;
		while (currentPerc <= 1){
			spTxt.color = new Color(1, 1, 1, currentPerc);
			yield return null;
			currentPerc += Time.deltaTime / fadeTime;
			FadeValue = currentPerc;
			spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		}
		
		spTxt.color = new Color(1, 1, 1, 1);
		FadeValue = 1;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		
		bounce = true;
		
	}
	
	IEnumerator FadeOut() {
		
		// Bounce is turned off first so that Update stops overriding the shrinking scale.
		bounce = false;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		
		float currentPerc = FadeValue;
		float fadeTime = 0.2f;
		while (currentPerc >= 0){
			spTxt.color = new Color(1, 1, 1, currentPerc);
			yield return null;
			currentPerc -= Time.deltaTime / fadeTime;
			FadeValue = currentPerc;
			spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		}
		
		spTxt.color = new Color(1, 1, 1, 0);
		FadeValue = 0;
		spTxt.transform.localScale = new Vector3(FadeValue, FadeValue, 0);
		
		spTxt.enabled = false;
		
	}
}
