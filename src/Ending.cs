/*
 * Waits for any key press, spawns the fade-out object, and two seconds later loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {

	public GameObject fadeout;

	void Start () {
		StartCoroutine(end());
	}

	IEnumerator end()
	{
		while (true)
		{
			if (Input.anyKeyDown)
				break;
			yield return null;
		}
		Instantiate(fadeout);
		yield return new WaitForSeconds(2);
		DPLoadLevel.Instance.LoadLevel("Menu");


	}
}
