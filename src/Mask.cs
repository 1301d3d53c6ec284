using System;
using System.Collections.Generic;

/// <summary>
/// A collision mask of an entity. A plain Mask stands for its entity's box; subclasses register
/// a check for each type of mask they can test against.
/// </summary>
public class Mask
{
	public DPEntity parent;

	protected Dictionary<Type, Func<Mask, bool>> _check = new Dictionary<Type, Func<Mask, bool>>();

	public Mask()
	{
		_check[typeof(Mask)] = CollideMask;
	}

	/// <summary>This mask's check for the other's type, else the other's check for this one.</summary>
	public bool Collide(Mask mask)
	{
		Func<Mask, bool> check;
		if (_check.TryGetValue(mask.GetType(), out check))
			return check(mask);
		if (mask._check.TryGetValue(GetType(), out check))
			return check(this);
		return false;
	}

	private bool CollideMask(Mask other)
	{
		return parent.x - parent.originX + parent.width > other.parent.x - other.parent.originX
			&& parent.y - parent.originY + parent.height > other.parent.y - other.parent.originY
			&& parent.x - parent.originX < other.parent.x - other.parent.originX + other.parent.width
			&& parent.y - parent.originY < other.parent.y - other.parent.originY + other.parent.height;
	}
}
