/*
 * Builds a DPSoundManager with two sets and steps Host once. It then checks what each set's
 * AudioSource recorded in played, its pitch, pan and volume, and a fade over frames.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SoundTests : Scene
{
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	[Fact]
	public void SetsPlayOnTheirOwnSourceAndMusicLoopsAndFades()
	{
		AudioClip a = Clip("a"), b = Clip("b"), c = Clip("c"), d = Clip("d");
		DPSoundManager m = new GameObject("snd").AddComponent<DPSoundManager>();
		m.SoundSets = new List<SoundSet>
		{
			new SoundSet { name = "sfx", pan = -0.5f, clips = new List<AudioClip> { a, b } },
			new SoundSet { name = "music", type = SetType.Random, clips = new List<AudioClip> { c, d }, ChangePitch = true }
		};
		Host.Step();
		Assert.Same(m, DPSoundManager.instance);
		AudioSource sfx = m.GetSource("sfx");
		Assert.Same(m.transform, sfx.transform.parent);

		m.PlaySoundSet("sfx", b);
		m.PlaySoundSet("sfx", "a");
		// Calls without a clip step through the set, giving a, b and then a at the pitch call. The
		// unknown set and clip add nothing, so six clips are recorded.
		m.PlaySoundSet("sfx");
		m.PlaySoundSet("sfx");
		m.PlaySoundSet("sfx", 2f, 1f);
		Assert.Equal(2f, sfx.pitch);
		m.PlaySoundSet("sfx", "b", 0.5f, 1f);
		m.PlaySoundSet("nope");
		m.PlaySoundSet("sfx", "nope");
		// The point overload plays the next clip, b, and records it in AudioSource.playedAtPoint
		// rather than in sfx.played.
		m.PlaySoundSet("sfx", new Vector3(1, 2, 0));
		Assert.Equal(new[] { b, a, a, b, a, b }, sfx.played);
		Assert.Equal(0.5f, sfx.pitch);
		Assert.Equal(-0.5f, sfx.panStereo);
		Assert.Equal(b, AudioSource.playedAtPoint[0].Key);
		Assert.Equal(new Vector3(1, 2, 0), AudioSource.playedAtPoint[0].Value);

		AudioSource music = m.GetSource("music");
		m.PlaySoundSet("music", "c");
		Assert.InRange(music.pitch, 0.9f, 1.1f);
		Assert.NotEqual(1f, music.pitch);
		for (int i = 0; i < 20; i++)
			m.PlaySoundSet("music");
		Assert.Contains(d, music.played);
		// Compares each clip from the third on with the one before it, so Random is expected to
		// repeat a clip at least once in 20 plays.
		Assert.Contains(true, music.played.Skip(2).Select((clip, i) => clip == music.played[i + 1]));
		m.SetVolume("music", 0.2f);
		Assert.Equal(0.2f, music.volume);
		m.PlayMusic("music", 0.5f);
		Assert.True(music.loop && music.isPlaying);
		Assert.Equal(c, music.clip);
		Assert.Equal(0.5f, music.volume);
		m.FadeSet("music", 0f, 0.5f, true);
		// Fading from 0.5 to 0 over 0.5 s, which is 30 frames, is between 0.1 and 0.4 at 15 frames
		// and ends at 0 with playback stopped.
		Frames(15);
		Assert.InRange(music.volume, 0.1f, 0.4f);
		Frames(30);
		Assert.Equal(0f, music.volume);
		Assert.False(music.isPlaying);
	}
}
