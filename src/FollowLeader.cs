/*
 * Group following: one leader stays near the player and the others trail it. Each instance joins a
 * static list in Awake. A leader's Start points every other member's Leader at itself. When a
 * leader is destroyed, the first remaining member takes over the role. The leader retargets its
 * DoPathfind each frame. Followers step straight toward the leader through DPEntity.MoveBy, pushed
 * away from close neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("DP2/Follow Leader")]
[RequireComponent(typeof(DoPathfind))]
public class FollowLeader : MonoBehaviour {
	
	public FollowLeader Leader;
	public bool isLeader;
	
	public float MaxDistanceToPlayer = 300f;
	public float MinDistanceToPlayer = 80f;
	public float DistanceToLeader = 50f;
	public float DistanceToNeighbor = 50f;
	
	public float Velocity = 50f;
	
	DPEntity entity;
	DoPathfind path;
	
	static List<FollowLeader> objs = new List<FollowLeader>();
	
	void OnDestroy()
	{
		// The instance is removed before handover, so objs[0] is never the departing leader.
		objs.Remove(this);
		
		if(isLeader && objs.Count>0)
		{
			objs[0].isLeader=true;
			UpdateLeader(objs[0]);
		}
		
		if(objs.Count < 1) objs.Clear();
	}

	void Awake ()
	{
		entity = GetComponent<DPEntity>();
		path = GetComponent<DoPathfind>();
		
		objs.Add(this);
	}
	
	void UpdateLeader(FollowLeader leader)
	{
	
		foreach(FollowLeader fl in objs)
		{
			if(this !=fl)
				fl.Leader = leader;
		}
		
	}

	// Use this for initialization
	void Start ()
	{
		if(isLeader)
		{
			UpdateLeader(this);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isLeader)
		{
			// move para perto do player se o player se afasta
			Vector3 playerPos = DPEngine.GetInstance("player").Center;
			Vector3 dirToPlayer = playerPos-transform.position;
			Vector3 dirToPlayerN = -dirToPlayer.normalized;
			
			// The leader only chases while within MaxDistanceToPlayer. The target sits
			// MinDistanceToPlayer from the player on the leader's side. Example: a leader 100
			// units right of the player with Min 80 gives a target x of player.x + 80.
			if(Mathf.Floor(dirToPlayer.magnitude) < MaxDistanceToPlayer)
			{
				path.SetTarget(
							   playerPos.x + Mathf.Floor(dirToPlayerN.x * MinDistanceToPlayer), 
							   playerPos.y + Mathf.Floor(dirToPlayerN.y * MinDistanceToPlayer)
							  );
			}
		}
		else
		{
			if(Leader==null)
			{
				return;
			}
			
			// move pra perto do leader
			Vector3 dirToLeader = Leader.transform.position - transform.position;
			
			// Followers stand still once within DistanceToLeader.
			if(dirToLeader.magnitude>DistanceToLeader)
			{
				// dir
				Vector3 dirToLeaderN = dirToLeader.normalized;
				
				// dir pros vizinhos
				Vector3 dirToNeighbor = Vector3.zero;
				foreach(FollowLeader fl in objs)
				{
					if(fl==this) continue;
					
					Vector3 dir = fl.transform.position - transform.position;
					if(dir.magnitude<DistanceToNeighbor)
					{
						dirToNeighbor+= (-dir.normalized);
					}
				}
				
				// Normalize leaves a zero vector as zero, so with no close neighbours the step is
				// pure leader direction.
				dirToNeighbor.Normalize();
				
				// final dir;
				Vector3 dirf = (dirToLeaderN + dirToNeighbor) *Velocity*Time.deltaTime;
				
				entity.MoveBy(
					dirf.x,
					dirf.y
				);
			}
		}
	}
}
