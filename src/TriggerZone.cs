/*
 * Each frame checks whether an entity of a listed type overlaps this one. It raises OnEnter(param)
 * on the first overlapping frame and OnExit(param) when the overlap ends.
 */
using UnityEngine;

public class TriggerZone : MonoBehaviour {
	
	public int param;
	
	public event ZoneEvent OnEnter;
	public event ZoneEvent OnExit;
	
	public delegate void ZoneEvent(int param);
	
	private DPEntity dpe;
	
	private string [] tipos = new string []{
		"player"
	};
	
	public bool DesativaQuandoSai = true;
	
	private bool entrou;
	
	void Start () {
		dpe = GetComponent<DPEntity>();
	}
	
	void Update () {
		
		DPEntity col = dpe.CollideTypes(tipos,dpe.x,dpe.y);
		
		if (entrou == false && col != null){
			entrou = true;
			if (OnEnter != null) {
				OnEnter(param);
			}
		}
		
		
		// With DesativaQuandoSai false, entrou never resets, so OnEnter fires once for the
		// object's lifetime and OnExit never fires.
		if (DesativaQuandoSai == false) {
			return;
		}
		
		if (entrou == true && col == null){
			Debug.Log("saiu");
			entrou = false;
			if (OnExit != null) {
				OnExit(param);
			}
		}
		
	
	}
}
