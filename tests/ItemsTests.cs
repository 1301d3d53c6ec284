/*
 * Tests two usable items. On Use, the ring plays its sound and particles, slows time, fades, and
 * loads EndAnel. The bear gives its item after about a second, then fades and is destroyed.
 * Item<T> gives each item the audio source, sprite, action base and the named children that the
 * tests later find with transform.Find.
 */
using UnityEngine;
using Xunit;
using StandIn;

public class ItemsTests : Scene
{
	static T Item<T>() where T : Component
	{
		DPEntity e = Entity("item", 0, 0);
		e.gameObject.AddComponent<AudioSource>();
		e.gameObject.AddComponent<SpriteRenderer>();
		e.gameObject.AddComponent<PlayerActionBase>();
		Child(e.gameObject, "spriteMsg").AddComponent<SpriteRenderer>();
		Child(e.gameObject, "particulas1").AddComponent<ParticleSystem>();
		Child(e.gameObject, "sprite").AddComponent<SpriteRenderer>();
		return e.gameObject.AddComponent<T>();
	}

	[Fact]
	public void TheRingShowsItsPromptAndOnUseFadesSlowsTimeAndEndsTheGame()
	{
		AnelUsa ring = Item<AnelUsa>();
		ring.sfx = new AudioClip();
		ring.fadeout = Made.Prefab("fade");
		int used = 0;
		ring.GetComponent<PlayerActionBase>().OnPlayerAction += () => used++;
		SpriteRenderer prompt = ring.transform.Find("spriteMsg").GetComponent<SpriteRenderer>();
		DPEntity player = Entity("player", 50, 0);
		Frames(1);
		player.transform.position = Vector3.zero;
		// The player is moved onto the ring only after the first frame. Fifteen frames then show
		// the prompt fully opaque, and moving 50 away hides it.
		Frames(15);
		Assert.True(prompt.enabled);
		Assert.Equal(1, prompt.color.a);
		player.transform.position = new Vector3(50, 0, 0);
		Frames(15);
		Assert.False(prompt.enabled);

		player.transform.position = Vector3.zero;
		Frames(15);
		// Two press-and-release cycles must fire OnPlayerAction only once, so the second Use does
		// nothing.
		for (int i = 0; i < 2; i++)
		{
			Host.Hold("Use");
			Frames(1);
			Host.Hold();
			Frames(1);
		}
		Assert.Equal(1, used);
		Assert.Equal(new[] { ring.sfx }, ring.GetComponent<AudioSource>().played);
		Assert.True(ring.transform.Find("particulas1").GetComponent<ParticleSystem>().isPlaying);
		// Time stays at a quarter speed until the level changes. The level is still unloaded 60
		// frames after use and is EndAnel by 540, with timeScale back to 1.
		Assert.Equal(0.25f, Time.timeScale);
		Frames(60);
		Assert.Equal(0, ring.transform.Find("sprite").GetComponent<SpriteRenderer>().color.a);
		Assert.Single(Made.Copies("fade"));
		Assert.Equal("", Application.loadedLevelName);
		Frames(480);
		Assert.Equal("EndAnel", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheBearGivesItsItemAfterASecondAndGoes()
	{
		UrsinhoUsa bear = Item<UrsinhoUsa>();
		bear.itemToSpawn = Made.Prefab("toy");
		bear.spawnPoint = new GameObject("spawn").transform;
		bear.spawnPoint.position = new Vector3(5, 7, 0);
		Entity("player", 0, 0);
		Frames(1);
		Host.Hold("Use");
		Frames(1);
		Assert.Single(bear.GetComponent<AudioSource>().played);
		// The toy is still absent 56 frames after Use and appears at the spawn point by 66. At
		// that point the bear is half faded, and it is gone 70 frames later.
		Frames(55);
		Assert.Empty(Made.Copies("toy"));
		Frames(10);
		Assert.Equal(new Vector3(5, 7, 0), Made.Copies("toy")[0].transform.position);
		Assert.InRange(bear.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.5f);
		Frames(70);
		// A destroyed Unity object compares equal to null, so == is used rather than Assert.Null.
		Assert.True(bear == null);
	}
}
