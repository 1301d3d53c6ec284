/*
 * Player controller for faux-gravity surfaces. Update only records a jump request, and only while
 * grounded. FixedUpdate then turns the body with the horizontal axis, lets the attractor pull and
 * align it, and pushes forward under a speed cap. It then applies any pending jump and adds drag.
 * Grounding is a count of current contacts with objects tagged GravityObject.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class FauxPlayerGravityBody : FauxGravityBody {
	public float m_MaxSpeed = 9.2f;
	public float m_Force = 20f;
	public float m_JumpSpeed = 10f;
	public float m_RotateSpeed = 50f;
	
	private bool m_Jumping = false;
	private int m_Grounded = 0;
	
    void Awake() {
        GetComponent<Rigidbody>().WakeUp();
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().freezeRotation = true;
    }
	
	void OnCollisionEnter(Collision c)
	{
		if (c.gameObject.tag == "GravityObject")
			m_Grounded += 1;
	}
	
	void OnCollisionExit(Collision c)
	{
		// The >0 guard keeps the count from going negative if an exit arrives without a matching
		// enter.
		if (c.gameObject.tag == "GravityObject" && m_Grounded>0)
			m_Grounded -= 1;
	}
	
	public static float GetHorizontal() {
		return cInput.GetAxis("Horizontal");
	}
	
	public static float GetVertical() {
		return cInput.GetAxis("Vertical");
	}
	
	public float HorizontalForce { get { return GetHorizontal()*m_Force; } }
	public float VerticalForce { get { return GetVertical()*m_Force; } }
	
	public bool isJumping() { return m_Jumping; }
	public int Grounded { get { return m_Grounded;} }
	
	void Update()
	{
		if(Input.GetButtonDown("Jump") && Grounded>=1)
		{
			m_Jumping = true;
		}
	}
	
	void FixedUpdate()
	{
		float axisx = GetHorizontal();
		if(axisx!=0)
		{
			// Rotation is yaw about the body's own up axis, scaled by frame time, so turning
			// follows the surface orientation.
			Vector3 tg = Quaternion.AngleAxis(m_RotateSpeed*axisx*Time.deltaTime, transform.up)*transform.forward;
            transform.rotation = Quaternion.LookRotation(tg, transform.up);
		}
		
		if (m_Attractor != null) {
            m_Attractor.Attract(this);
        }
		
		if(GetComponent<Rigidbody>().velocity.magnitude<m_MaxSpeed)
			GetComponent<Rigidbody>().AddForce(transform.rotation * Vector3.forward * VerticalForce);
		
		if(m_Jumping)
		{
			// The jump adds m_JumpSpeed along the body's current up, so it points away from
			// whatever surface the attractor aligned it to.
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + GetComponent<Rigidbody>().transform.up*m_JumpSpeed;
			m_Jumping = false;
		}
		
		// Drag of 1.8 times velocity each step. Together with the cap above, forward push stops
		// once speed reaches m_MaxSpeed.
		GetComponent<Rigidbody>().AddForce(-GetComponent<Rigidbody>().velocity * 1.8f);
	}
}
