/*
 * Handles the menu buttons for starting the game, quitting and showing credits. Each one spawns
 * the fade-out object, waits two seconds, then acts.
 */
using UnityEngine;
using System.Collections;

public class MenuButtons : MonoBehaviour {

	/// <summary>
	/// Shared by all three buttons, so the first press wins and every later press is ignored.
	/// </summary>
	private bool saiu;

	public GameObject fadeout;

	public void StartGame()
	{
		if (saiu)
			return;
		saiu = true;
		StartCoroutine(inicio());
	}

	IEnumerator inicio()
	{
		Instantiate(fadeout);
		yield return new WaitForSeconds(2);
		DPLoadLevel.Instance.LoadLevel("Level1");

	}

	public void ExitGame()
	{
		if (saiu)
			return;
		saiu = true;
		StartCoroutine(sair());
	}
	
	IEnumerator sair()
	{
		Instantiate(fadeout);
		yield return new WaitForSeconds(2);
		Application.Quit();
	}


	public void Credits()
	{
		if (saiu)
			return;
		saiu = true;
		StartCoroutine(credits());
	}
	
	IEnumerator credits()
	{
		Instantiate(fadeout);
		yield return new WaitForSeconds(2);
		DPLoadLevel.Instance.LoadLevel("Credits");
	}
}
