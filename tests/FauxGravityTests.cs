/*
 * Tests the faux gravity player: falling toward an attractor while turning upright to the surface,
 * turning and pushing from the axes, jumping only after touching a GravityObject, and a switch
 * trigger that sets the attractor. Body builds and starts the player with no attractor. Planet
 * makes a tagged sphere carrying an attractor, and each test wires the two together afterwards.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class FauxGravityTests : Scene
{
	FauxPlayerGravityBody body;
	Rigidbody rb;

	/// <summary>A faux gravity player at y 12, its up tilted 15 degrees, with no attractor, started.</summary>
	void Body()
	{
		GameObject go = new GameObject("body");
		go.transform.position = new Vector3(0, 12, 0);
		go.transform.rotation = Quaternion.AngleAxis(15, Vector3.forward);
		go.AddComponent<SphereCollider>().radius = 0.5f;
		body = go.AddComponent<FauxPlayerGravityBody>();
		rb = go.GetComponent<Rigidbody>();
		Frames(1);
	}

	/// <summary>A planet of radius 5 at the origin, tagged GravityObject, with its attractor.</summary>
	static FauxGravityAttractor Planet()
	{
		GameObject planet = new GameObject("planet") { tag = "GravityObject" };
		planet.AddComponent<SphereCollider>().radius = 5;
		return planet.AddComponent<FauxGravityAttractor>();
	}

	[Fact]
	public void ABodyFallsTowardThePlanetAndTurnsItsUpToTheSurfaceNormal()
	{
		Body();
		// The body starts at y 12 above a radius-5 planet. After 30 frames it must be nearer than
		// 11.5, with its up within about 2.6 degrees of the outward direction, since the dot
		// product exceeds 0.999.
		body.m_Attractor = Planet();
		Frames(30);
		Vector3 pos = body.transform.position;
		Assert.True(pos.magnitude < 11.5f);
		Assert.True(Vector3.Dot(body.transform.up, pos.normalized) > 0.999f);
	}

	[Fact]
	public void TheHorizontalAxisTurnsItAndTheVerticalAxisPushesItForward()
	{
		Body();
		Host.SetAxis("Horizontal", 1);
		Frames(30);
		// From the 15 degree start tilt, 30 frames of full Horizontal leave forward's z at cos 25
		// degrees, to three places. After that, Vertical must give a forward speed above 5.
		Assert.Equal(Mathf.Cos(25 * Mathf.Deg2Rad), body.transform.forward.z, 3);
		Host.SetAxis("Horizontal", 0);
		Host.SetAxis("Vertical", 1);
		Frames(30);
		Assert.True(Vector3.Dot(rb.velocity, body.transform.forward) > 5);
	}

	[Fact]
	public void JumpLiftsItOnlyWhenOnAGravityObject()
	{
		Body();
		GameObject planet = Planet().gameObject;
		Host.Hold("Jump");
		// Holding Jump with no contact leaves velocity at zero. A contact with the untagged rock
		// does not count, while the planet's does, so Grounded ends at 1.
		Frames(2);
		Assert.Equal(Vector3.zero, rb.velocity);
		body.SendMessage("OnCollisionEnter", new Collision { collider = new GameObject("rock").AddComponent<SphereCollider>() });
		body.SendMessage("OnCollisionEnter", new Collision { collider = planet.GetComponent<SphereCollider>() });
		// Jump is released for a frame and then held again, so this press comes after the planet
		// contact.
		Host.Hold();
		Frames(1);
		Host.Hold("Jump");
		Frames(2);
		Assert.InRange(Vector3.Dot(rb.velocity, body.transform.up), 9, 10);
		Assert.Equal(1, body.Grounded);
	}

	[Fact]
	public void TheSwitchSetsTheAttractorOfAPlayerThatEntersOrLeaves()
	{
		Body();
		FauxGravityAttractor a = Planet(), b = Planet();
		FauxGravitySwitch sw = new GameObject("switch").AddComponent<FauxGravitySwitch>();
		sw.OnEnterActive = sw.OnExitActive = true;
		sw.OnEnterSetAttractor = a;
		sw.OnExitSetAttractor = b;
		Collider c = body.GetComponent<SphereCollider>();
		// The trigger messages are sent straight to the switch with the body's collider: entering
		// sets a, and leaving sets b.
		sw.SendMessage("OnTriggerEnter", c);
		Assert.Same(a, body.m_Attractor);
		sw.SendMessage("OnTriggerExit", c);
		Assert.Same(b, body.m_Attractor);
	}
}
