/*
 * Serializable settings for a named group of audio clips: set type, pan, clips, a pitch-change
 * flag with two pitch values, and priority.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundSet
{
	public string name;

	public SetType type = SetType.Sequential;

	public float pan;

	public List<AudioClip> clips;

	public bool ChangePitch;

	public float ChangePitch1 = 0.1f;

	public float ChangePitch2 = -0.1f;

	public int Priority = 128;

	internal int baseNum;
}
