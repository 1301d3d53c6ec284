/*
 * Drives path-following agents over the L-shaped navigation mesh that PathfindingTests builds, and
 * checks where they stand after whole frames. Agent<T> gives each agent an entity, a DPPathfinder
 * pointed at one shared MeshFilter, and the behaviour under test. The separate PathFinding over
 * the same mesh is only used to check that walkers stay on it.
 */
using UnityEngine;
using Xunit;

public class AgentsTests : Scene
{
	/// <summary>
	/// This PathFinding is never handed to the agents; it only answers which triangle a walker is
	/// in.
	/// </summary>
	readonly PathFinding mesh = new PathFinding(PathfindingTests.LMesh());
	MeshFilter nav;

	T Agent<T>(float x, float y) where T : Component
	{
		// The MeshFilter is made once per test instance and shared by every agent's pathfinder.
		// Its mesh is assigned again on each call.
		if (nav == null)
			nav = new GameObject("navmesh").AddComponent<MeshFilter>();
		nav.sharedMesh = PathfindingTests.LMesh();
		DPEntity e = Entity("agent", x, y);
		e.gameObject.AddComponent<DPPathfinder>().navMesh = nav;
		return e.gameObject.AddComponent<T>();
	}

	[Fact]
	public void DoPathfindWalksToItsTargetRoundTheCornerOnTheMesh()
	{
		DoPathfind walker = Agent<DoPathfind>(180, 90);
		walker.SetTarget(90, 170);
		// On each of the 160 frames the walker must lie inside some triangle. It therefore rounds
		// the inner corner at (100, 100) rather than crossing the missing square between start and
		// target.
		for (int i = 0; i < 160; i++)
		{
			Frames(1);
			Assert.NotEqual(-1, mesh.FindPolygonInPosition(walker.transform.position));
		}
		Assert.Equal(new Vector3(90, 170), walker.transform.position);
		Assert.True(walker.GetComponent<DPPathfinder>().ReachedTarget);
	}

	[Fact]
	public void DoPathfind2GivesEachFramesMoveAndWhenItReached()
	{
		DoPathfind2 walker = Agent<DoPathfind2>(110, 50);
		walker.GetComponent<DPPathfinder>().speed = 8;
		walker.SetTarget(170, 50);
		// Speed 8 with 0.25 as the frame time gives a first move of (2, 0). At 2 per frame, the 60
		// units to x 170 then take the 30 frames that follow.
		Frames(1, 0.25f);
		Assert.Equal(new Vector3(2, 0), walker.desloc);
		Assert.False(walker.Reached());
		Frames(30, 0.25f);
		Assert.Equal(new Vector3(170, 50), walker.transform.position);
		Assert.True(walker.Reached());
		Assert.Equal(Vector3.zero, walker.desloc);
	}

	[Fact]
	public void FollowersKeepNearTheLeaderThatPathsNearThePlayerAndTheNextLeadsWhenItGoes()
	{
		Vector3 player = Entity("player", 20, 180, 0, 0).Center;
		FollowLeader leader = Agent<FollowLeader>(180, 50);
		FollowLeader a = Agent<FollowLeader>(150, 20);
		FollowLeader b = Agent<FollowLeader>(160, 20);
		leader.isLeader = true;
		leader.MaxDistanceToPlayer = 100;
		leader.MinDistanceToPlayer = 30;
		// The player is about 206 units from the leader at (180, 50), which is beyond the 100
		// limit, so the leader holds still. Raising the limit to 300 lets it path until it is 30
		// from the player.
		Frames(30);
		Assert.Equal(new Vector3(180, 50), leader.transform.position);

		leader.MaxDistanceToPlayer = 300;
		Frames(300);
		Vector3 at = leader.transform.position;
		Assert.InRange(Vector3.Distance(at, player), 29f, 31f);
		Assert.InRange(Vector3.Distance(a.transform.position, at), 45f, 50f);
		Assert.InRange(Vector3.Distance(b.transform.position, at), 45f, 50f);
		Assert.True(Vector3.Distance(a.transform.position, b.transform.position) > 45f);

		// With the leader destroyed, a follower must take over: a becomes leader, b follows a, and
		// a stops 80 from the player.
		Object.Destroy(leader.gameObject);
		Frames(120);
		Assert.True(a.isLeader);
		Assert.Same(a, b.Leader);
		Assert.InRange(Vector3.Distance(a.transform.position, player), 79f, 81f);
	}
}
