/*
 * Sets the sprite's sorting order to the negated y of the owning DPEntity (its own, or else its
 * parent's) plus Offset.y, so lower objects draw in front. Static instances compute this once in
 * Start and then disable themselves.
 */
using UnityEngine;

public class OrdenaPelaProfundidade : MonoBehaviour {

	private DPEntity dpe;
	private SpriteRenderer sp;

	public bool ehStatic;
	
	public Vector3 Offset=Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
		sp = GetComponent<SpriteRenderer>();
	
		dpe = GetComponent<DPEntity>();
		
		if(dpe==null && transform.parent!=null)
		{
			dpe = transform.parent.GetComponent<DPEntity>();
		}
	
		if(ehStatic)
		{
			// Example: y 120.7 with offset 0 gives -120.7, which the cast truncates toward zero to
			// -120.
			sp.sortingOrder = (int)-(dpe.transform.position.y+Offset.y);
			this.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ehStatic)
			return;
	
		sp.sortingOrder = (int)-(dpe.transform.position.y+Offset.y);
	}
	
	
	void OnDrawGizmosSelected()
	{
		DPEntity dpe = GetComponent<DPEntity>();
		
		if(dpe==null && transform.parent!=null)
		{
			dpe = transform.parent.GetComponent<DPEntity>();
		}
		
		Gizmos.color = Color.magenta;
		Vector3 c = dpe.transform.position+Offset;
		Gizmos.DrawWireSphere(c, 4.0f);
	}
}
