/*
 * Wakes the Rigidbody, turns off built-in gravity and freezes physics rotation, which the
 * attractor's alignment step requires.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class FauxGravityBody : MonoBehaviour {
	public FauxGravityAttractor m_Attractor;
    

    void Awake() {
        GetComponent<Rigidbody>().WakeUp();
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().freezeRotation = true;
    }

}
