/*
 * Implements a key pickup. While active, it checks each frame for a collision with the player
 * entity. On a hit it sends CollectedKey to the player, raises OnCollect, and then shrinks and
 * lifts the sprite before destroying itself.
 */
using UnityEngine;
using System.Collections;

public class ItemKey : MonoBehaviour {

	public delegate void KeyEvent();
	public event KeyEvent OnCollect;

	private SpriteRenderer sp;
	private DPEntity dpe;

	private bool ativo = true;
	void Start () {
		dpe = GetComponent<DPEntity>();
		sp = GetComponent<SpriteRenderer>();
		OnCollect += HandleOnCollect;
	}

	void HandleOnCollect ()
	{
		StartCoroutine(fadeout());

	}

	IEnumerator fadeout()
	{
		float time = 0.2f;
		float timer = 0;

		Vector3 start = transform.localPosition;
		Vector3 end = transform.localPosition + new Vector3(0,32,0);

		while (timer <= time)
		{
			// perc runs from 1 to 0. The scale shrinks to zero while the position moves from start
			// toward 32 units above it.
			float perc = 1- Mathf.Clamp01(timer/time);
			sp.transform.localScale = new Vector3(perc, perc, 1);
			sp.transform.localPosition = Vector3.Lerp (end, start, perc);
			yield return null;
			timer += Time.deltaTime;
		}
		sp.transform.localScale = new Vector3(0, 0, 0);

		sp.enabled = false;
		yield return null;
		Destroy(gameObject);

	}
	
	void Update () {
		if (!ativo)
			return;
		DPEntity p = dpe.Collide("player");
		if (p != null)
		{
			p.SendMessage("CollectedKey");
			if (OnCollect != null)
				OnCollect();

			// Cleared after the first hit so the collection happens only once.
			ativo = false;

		}
	}
}
