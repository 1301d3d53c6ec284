using UnityEngine;

/// <summary>Loads a level; the message listeners of the old one go with it.</summary>
public class DPLoadLevel
{
	private static DPLoadLevel instance;

	public static DPLoadLevel Instance
	{
		get
		{
			if (instance == null)
				instance = new DPLoadLevel();
			return instance;
		}
	}

	public void LoadLevel(string name)
	{
		BaseBehavior.ClearListeners();
		Application.LoadLevel(name);
	}
}
