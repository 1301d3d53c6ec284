/*
 * When the sibling TriggerZone reports an entry, sends text through BaseBehavior.MySendMessage as
 * "DisplayText".
 */
using UnityEngine;

public class TriggerTextMsg : MonoBehaviour {
	
	public string text;
	
	private TriggerZone tz;
	
	void Start () {
		
		tz = GetComponent<TriggerZone>();
		
		tz.OnEnter += HandleOnEnter;
	}
	
	private void HandleOnEnter(int param) {
		BaseBehavior.MySendMessage("DisplayText", text, this);
	}
	
	void Update () {
	
	}
}
