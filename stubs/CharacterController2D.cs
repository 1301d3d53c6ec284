// Replacement for the CharacterController2D character mover, which can't be had: it moves its
// object by a delta, stopped by the box colliders in its way (Physics2D rays from its edges, inset
// by skinWidth). Boxes in platformMask stop any move; boxes in oneWayPlatformMask stop only a move
// down from above them, and not one that asks to drop through. Trigger boxes of any layer raise the
// trigger events as its box starts and stops overlapping them.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(BoxCollider2D))]
public class CharacterController2D : MonoBehaviour
{
	const int raysPerEdge = 4;

	public float skinWidth = 0.02f;
	public LayerMask platformMask = 1;
	public LayerMask oneWayPlatformMask = 0;

	public event Action<RaycastHit2D> onControllerCollidedEvent;
	public event Action<Collider2D> onTriggerEnterEvent;
	public event Action<Collider2D> onTriggerExitEvent;

	public bool isGrounded;
	public Vector3 velocity;

	BoxCollider2D box;
	readonly List<RaycastHit2D> hits = new List<RaycastHit2D>();
	List<Collider2D> triggers = new List<Collider2D>();

	void Awake()
	{
		box = GetComponent<BoxCollider2D>();
	}

	public Vector3 getRaycastOrigin(float t)
	{
		Vector2 lo = box.min, hi = box.max;
		return new Vector3(Mathf.Lerp(lo.x + skinWidth, hi.x - skinWidth, t), lo.y + skinWidth, transform.position.z);
	}

	public void move(Vector3 deltaMovement, bool dropDown)
	{
		hits.Clear();
		isGrounded = false;
		if (deltaMovement.x != 0f)
			deltaMovement.x = Cast(new Vector2(deltaMovement.x > 0f ? 1f : -1f, 0f), Mathf.Abs(deltaMovement.x), 0f, platformMask);
		if (deltaMovement.y != 0f)
		{
			bool down = deltaMovement.y < 0f;
			int count = hits.Count;
			deltaMovement.y = Cast(new Vector2(0f, down ? -1f : 1f), Mathf.Abs(deltaMovement.y), deltaMovement.x,
				down && !dropDown ? platformMask | oneWayPlatformMask : platformMask);
			isGrounded = down && hits.Count > count;
		}
		transform.position += deltaMovement;
		if (Time.deltaTime > 0f)
			velocity = deltaMovement / Time.deltaTime;
		if (onControllerCollidedEvent != null)
			foreach (RaycastHit2D hit in hits.ToList())
				onControllerCollidedEvent(hit);
		UpdateTriggers();
	}

	/// <summary>
	/// How far the box may go along dir, up to amount: rays from the edge facing dir, inset by
	/// skinWidth (the bottom and top edges shifted by the horizontal move already made), each
	/// nearer hit shortening the rest. Signed along dir.
	/// </summary>
	float Cast(Vector2 dir, float amount, float shiftX, int mask)
	{
		Vector2 lo = box.min + new Vector2(skinWidth, skinWidth), hi = box.max - new Vector2(skinWidth, skinWidth);
		float distance = amount + skinWidth;
		bool hit = false;
		for (int i = 0; i < raysPerEdge; i++)
		{
			float t = i / (raysPerEdge - 1f);
			Vector2 origin = dir.x != 0f
				? new Vector2(dir.x > 0f ? hi.x : lo.x, Mathf.Lerp(lo.y, hi.y, t))
				: new Vector2(Mathf.Lerp(lo.x, hi.x, t) + shiftX, dir.y > 0f ? hi.y : lo.y);
			RaycastHit2D found = Physics2D.Raycast(origin, dir, distance, mask);
			if (found)
			{
				hit = true;
				distance = found.distance;
				hits.Add(found);
			}
		}
		return (hit ? distance - skinWidth : amount) * (dir.x + dir.y);
	}

	/// <summary>Raises the exit and enter events for the trigger boxes it stopped and started overlapping.</summary>
	void UpdateTriggers()
	{
		Vector2 lo = box.min, hi = box.max;
		List<Collider2D> now = Host.Components.OfType<BoxCollider2D>()
			.Where(b => b.isTrigger && b.gameObject != gameObject && !Object.Dead(b)
				&& b.min.x < hi.x && b.max.x > lo.x && b.min.y < hi.y && b.max.y > lo.y)
			.Cast<Collider2D>().ToList();
		List<Collider2D> before = triggers;
		triggers = now;
		foreach (Collider2D c in before.Where(c => !now.Contains(c)))
			if (onTriggerExitEvent != null)
				onTriggerExitEvent(c);
		foreach (Collider2D c in now.Where(c => !before.Contains(c)))
			if (onTriggerEnterEvent != null)
				onTriggerEnterEvent(c);
	}
}
