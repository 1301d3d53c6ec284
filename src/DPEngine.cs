using System.Collections.Generic;

/// <summary>The live entities of the scene.</summary>
public static class DPEngine
{
	public static readonly List<DPEntity> entities = new List<DPEntity>();

	/// <summary>The first live entity of that type, or null.</summary>
	public static DPEntity GetInstance(string type)
	{
		foreach (DPEntity e in entities)
		{
			if (e.type == type)
				return e;
		}
		return null;
	}
}
