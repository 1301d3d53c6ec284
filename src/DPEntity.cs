using System;
using UnityEngine;

/// <summary>
/// An entity of the game: a typed box (width by height, its origin at originX, originY from the
/// bottom left, y up) that follows its transform, with an optional mask for finer collisions.
/// </summary>
public class DPEntity : MonoBehaviour
{
	public string type = string.Empty;
	public int width = 16;
	public int height = 16;
	public int originX;
	public int originY;

	private Mask _mask;
	private Mask _hitbox;
	// Where CollideWith places its box and mask; its transform, and so its children, stay put.
	private Vector3? _placed;

	public Mask mask
	{
		get { return _mask; }
		set
		{
			_mask = value;
			if (value != null)
				value.parent = this;
		}
	}

	public float x { get { return (_placed ?? transform.position).x; } }

	public float y
	{
		get { return (_placed ?? transform.position).y; }
		set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
	}

	public float bottom { get { return y - originY; } }

	public Vector3 Center { get { return new Vector3(x - originX + width / 2f, y - originY + height / 2f, transform.position.z); } }

	void Awake()
	{
		DPEngine.entities.Add(this);
	}

	void OnDestroy()
	{
		DPEngine.entities.Remove(this);
	}

	public DPEntity Collide(string type)
	{
		return Collide(type, x, y);
	}

	public DPEntity Collide(string type, float x, float y)
	{
		return CollideTypes(new string[] { type }, x, y);
	}

	public DPEntity CollideTypes(string[] types, float x, float y)
	{
		foreach (DPEntity e in DPEngine.entities.ToArray())
		{
			if (Array.IndexOf(types, e.type) >= 0 && CollideWith(e, x, y) != null)
				return e;
		}
		return null;
	}

	/// <summary>
	/// e, when this entity's own box and mask, placed at x, y, overlap its box and, where either has
	/// a mask, their masks collide; else null.
	/// </summary>
	public DPEntity CollideWith(DPEntity e, float x, float y)
	{
		if (e == this || e == null)
			return null;
		_placed = new Vector3(x, y, transform.position.z);
		bool hit = Box.Collide(e.Box) && (_mask == null && e._mask == null || Shape.Collide(e.Shape));
		_placed = null;
		return hit ? e : null;
	}

	/// <summary>A plain Mask standing for its box.</summary>
	private Mask Box
	{
		get
		{
			if (_hitbox == null)
				_hitbox = new Mask { parent = this };
			return _hitbox;
		}
	}

	/// <summary>Its mask, or else its box.</summary>
	private Mask Shape { get { return _mask != null ? _mask : Box; } }

	public void MoveBy(float x, float y)
	{
		transform.position += new Vector3(x, y, 0f);
	}
}
