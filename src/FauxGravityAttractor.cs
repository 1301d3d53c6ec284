using UnityEngine;

public class FauxGravityAttractor : MonoBehaviour {
    public float m_Gravity = -10f;
    private float Damp = 3;
    private float radius = 2;
	
    public void Attract(FauxGravityBody body) {
		
		Vector3 gravityUp = Vector3.zero;
		Transform bodyTransform = body.transform;
		Rigidbody bodyRigidbody = body.GetComponent<Rigidbody>();
		
		
		// Now send down a rays to detect ourselves on the "ground", the average of the normal hit will be out down vector
		RaycastHit hit;
		
		Vector3[] hits = new Vector3[5] {Vector3.zero,Vector3.zero,Vector3.zero,Vector3.zero,Vector3.zero};
		
		// Raycast centre
		float range = 10;
		
		Vector3 pos = bodyTransform.position;
		Vector3 down = -bodyTransform.up;
		
		if(Physics.Raycast(pos, down, out hit, range))
        {
            hits[0] = hit.normal;
			hits[0].Normalize();
        }
		
		// Right
		if(Physics.Raycast(pos+radius*body.transform.right, down, out hit, range))
        {
            hits[1] = hit.normal;
			hits[1].Normalize();
		}
		
		// Left
		if(Physics.Raycast(pos-radius*body.transform.right, down, out hit, range))
        {
            hits[2] = hit.normal;
			hits[2].Normalize();
        }
		
		// Fwd
		if(Physics.Raycast(pos+radius*body.transform.forward, down, out hit, range))
        {
            hits[3] = hit.normal;
			hits[3].Normalize();
		}
		
		// Back
		if(Physics.Raycast(pos-radius*body.transform.forward, down, out hit, range))
        {
            hits[4] = hit.normal;
			hits[4].Normalize();
        }
		
		int nhits = 0;
		Vector3 downVec = Vector3.zero;
		for(int i=0; i<5; i++)
		{
			if(hits[i]!=Vector3.zero)
			{
				nhits++;
				downVec+=hits[i];
			}
		}
		
		downVec/=nhits;
		
		gravityUp = downVec;
		gravityUp.Normalize();
		
		Debug.DrawLine(pos, pos+gravityUp*range, Color.red);
		
		// Apply downwards gravity to body 
        bodyRigidbody.AddForce(gravityUp * m_Gravity * bodyRigidbody.mass);
		
        if (bodyRigidbody.freezeRotation) {
			
			// Allign bodies up axis with the centre of planet
            Quaternion targetRot = Quaternion.FromToRotation(bodyTransform.up, gravityUp);
            targetRot *= bodyTransform.rotation;
            bodyTransform.rotation = Quaternion.Slerp(bodyTransform.rotation, targetRot, Damp * Time.deltaTime);
        }
	}
}
