/*
 * Plays a one-time item-use sequence when the sibling PlayerActionBase raises its action event.
 * The sequence plays a sound and particles, slows time, and fades the sprite out. It then spawns
 * the optional fade-out objects and loads an ending scene chosen by isFaca.
 */
using UnityEngine;
using System.Collections;

public class AnelUsa : MonoBehaviour {

	public GameObject fadeout;
	public GameObject fadeout2;
	private PlayerActionBase pab;
	private SpriteRenderer sp;
	public AudioClip sfx;
	private AudioSource audio;
	public bool isFaca;

	private ParticleSystem ps1;
	private ParticleSystem ps2;

	/// <summary>
	/// Set on the first action so later events never restart the sequence.
	/// </summary>
	private bool usou;

	private void Start () {
		ps1 = transform.Find("particulas1").GetComponent<ParticleSystem>();
		audio = GetComponent<AudioSource>();
		sp = transform.Find("sprite").GetComponent<SpriteRenderer>();
		pab = GetComponent<PlayerActionBase>();
		pab.OnPlayerAction += HandleOnPlayerAction;
	}

	void HandleOnPlayerAction ()
	{
		if (usou)
			return;

		usou = true;
		audio.PlayOneShot(sfx);
		StartCoroutine(usouitem());
	}

	IEnumerator usouitem()
	{
		float t = 0;
		float tm = 0.25f;

		Color a = new Color(1,1,1,1);
		Color b = new Color(1,1,1,0);

		// Time runs at a quarter of normal speed, and deltaTime and WaitForSeconds scale with it.
		// The 0.25 s fade therefore lasts about one real second, and the two-second wait about
		// eight.
		Time.timeScale = 0.25f;
		ps1.Play();
		while (t <= tm)
		{
			float perc = t/tm;

			sp.color = Color.Lerp (a,b,perc);
			yield return null;
			t+=Time.deltaTime;
		}
		// The loop can exit with perc just under 1, so full transparency is set explicitly.
		sp.color = b;
		if (fadeout != null)
			Instantiate(fadeout);
		if (fadeout2 != null)
			Instantiate(fadeout2);
		yield return new WaitForSeconds(2);
		Time.timeScale = 1;
		if (isFaca)
			Application.LoadLevel("EndFaca");
		else
			Application.LoadLevel("EndAnel");
	}
}
