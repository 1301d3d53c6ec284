/*
 * Tests trigger-driven helpers by moving entities typed "player" in and out of 32x32 zones, with
 * time passing only through Frames. Zone places a zone entity with a TriggerZone at x and adds the
 * component under test. Legendas and TutorialDialog take messages sent through
 * BaseBehavior.MySendMessage. The other tests check sorting order, easing and sprite switches
 * after set numbers of frames.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ZonesTests : Scene
{
	static T Zone<T>(float x = 0) where T : Component
	{
		DPEntity e = Entity("zone", x, 0, 32, 32);
		e.gameObject.AddComponent<TriggerZone>();
		return e.gameObject.AddComponent<T>();
	}

	[Fact]
	public void AZoneTellsEachEntryAndExitOfThePlayerOrOnlyItsFirstEntry()
	{
		DPEntity player = Entity("player", 50, 0);
		TriggerZone a = Zone<TriggerZone>(), b = Zone<TriggerZone>();
		a.param = 7;
		b.DesativaQuandoSai = false;
		string seen = "";
		a.OnEnter += p => seen += "a+" + p;
		a.OnExit += p => seen += "a-" + p;
		b.OnEnter += p => seen += "b+";
		b.OnExit += p => seen += "b-";
		// The player starts at 50, away from the zones at 0, and moves in and out twice. Zone a
		// reports every entry and exit with its param 7, while b, with DesativaQuandoSai false,
		// reports only its first entry.
		for (int i = 0; i < 2; i++)
		{
			player.transform.position = Vector3.zero;
			Frames(2);
			player.transform.position = new Vector3(50, 0, 0);
			Frames(2);
		}
		Assert.Equal("a+7b+a-7a+7a-7", seen);
	}

	[Fact]
	public void SubtitlesShowTheZonesTextThenTheQueuedOne()
	{
		Text text = new GameObject("legenda").AddComponent<Text>();
		text.gameObject.AddComponent<Legendas>();
		Zone<TriggerTextMsg>().text = "Hello";
		// With no player yet nothing is shown. The queued Bye is expected only after Hello's two
		// seconds, and after eight seconds in all the text has faded to alpha 0.
		Frames(1);
		Assert.Equal("", text.text);
		Entity("player", 0, 0);
		Frames(1);
		BaseBehavior.MySendMessage("DisplayText", "Bye", null);
		Frames(120);
		Assert.Equal("Hello", text.text);
		Assert.Equal(1, text.color.a);
		Frames(120);
		Assert.Equal("Bye", text.text);
		Frames(240);
		Assert.Equal(0, text.color.a);
	}

	[Fact]
	public void TheTutorialShowsTwoPicturesThenTextsThenPixelizes()
	{
		Text text = new GameObject("legenda").AddComponent<Text>();
		text.gameObject.AddComponent<Legendas>();
		SimplePixelizer pixel = new GameObject("cam").AddComponent<SimplePixelizer>();
		pixel.gameObject.AddComponent<CameraEffects>();
		Tutorial t = Zone<Tutorial>();
		Image one = t.tutorial1 = new GameObject("1").AddComponent<Image>();
		Image two = t.tutorial2 = new GameObject("2").AddComponent<Image>();
		Entity("player", 0, 0);
		// In steps of 0.1 s, picture one is up at 2 s and picture two replaces it by 7 s. The
		// first text shows at 13 s, and the second shows at 21.5 s with the pixelizer on.
		Frames(20, 0.1f);
		Assert.True(one.enabled);
		Assert.False(two.enabled);
		Assert.Equal(1, one.color.a);
		Frames(50, 0.1f);
		Assert.False(one.enabled);
		Assert.Equal(1, two.color.a);
		Frames(60, 0.1f);
		Assert.False(two.enabled);
		Assert.Equal("What's this...?", text.text);
		Frames(85, 0.1f);
		Assert.Equal("My Head hurts...", text.text);
		Assert.True(pixel.enabled && pixel.pixelize > 1);
	}

	[Fact]
	public void TheTutorialDialogShowsEachTextForSixSecondsFromItsCall()
	{
		Image panel = new GameObject("panel").AddComponent<Image>();
		Text text = Child(panel.gameObject, "Text").AddComponent<Text>();
		panel.gameObject.AddComponent<TutorialDialog>();
		Frames(1);
		Assert.False(panel.enabled);
		BaseBehavior.MySendMessage("DisplayTutorial", "Jump!", null);
		Frames(60);
		Assert.True(panel.enabled);
		Assert.Equal("Jump!", text.text);
		Assert.Equal(Vector3.one, panel.transform.localScale);
		Assert.Equal(1, text.color.a);
		// The panel is still shown 6.5 s after the call and is hidden by 7.5 s.
		Frames(330);
		Assert.True(panel.enabled);
		Frames(60);
		Assert.False(panel.enabled);
		Assert.Equal(0, text.color.a);

		// a second text within 6 s is shown for its own 6 s
		BaseBehavior.MySendMessage("DisplayTutorial", "Jump!", null);
		// Dash! arrives 3 s after Jump! and is still shown 6 s later, so Jump!'s time does not cut
		// it short.
		Frames(180);
		BaseBehavior.MySendMessage("DisplayTutorial", "Dash!", null);
		Frames(360);
		Assert.True(panel.enabled);
		Assert.Equal("Dash!", text.text);
		Assert.Equal(1, text.color.a);
		Frames(60);
		Assert.False(panel.enabled);
	}

	[Fact]
	public void TheBlockSlipsToItsPlaceWhileThePlayerIsNearAndBackWhenHeLeaves()
	{
		DPEntity player = Entity("player", 100, 0);
		MoveParaPosicaoQuandoPerto m = Entity("zone", 0, 0, 32, 32).gameObject.AddComponent<MoveParaPosicaoQuandoPerto>();
		AudioSource audio = m.gameObject.AddComponent<AudioSource>();
		m.OrigemOffset = new Vector3(0, -20, 0);
		m.time = 1;
		m.easingType = EasingType.QuartIn;
		Transform block = Entity("bloco", 50, 40, 16, 16, m.transform).transform;
		Frames(1);
		// One frame applies OrigemOffset, so the block starts 20 below its placed height of 40.
		Assert.Equal(new Vector3(50, 20, 0), block.position);
		player.transform.position = Vector3.zero;
		Frames(30);
		// This is half of the one-second QuartIn move: 20 + 20 times 0.5 to the fourth gives
		// 21.25.
		Assert.Equal(21.25f, block.position.y, 2);
		Frames(40);
		Assert.Equal(new Vector3(50, 40, 0), block.position);
		player.transform.position = new Vector3(100, 0, 0);
		Frames(70);
		Assert.Equal(new Vector3(50, 20, 0), block.position);
		// The move in and the move back each play the AudioSource once.
		Assert.Equal(2, audio.played.Count);
	}

	[Fact]
	public void SpritesSortByTheirEntitysDepthOnceWhenStatic()
	{
		DPEntity e = Entity("thing", 0, 10), wall = Entity("wall", 0, 30);
		GameObject s = Child(e.gameObject, "sprite");
		SpriteRenderer sp = s.AddComponent<SpriteRenderer>(), wsp = wall.gameObject.AddComponent<SpriteRenderer>();
		s.AddComponent<OrdenaPelaProfundidade>().Offset = new Vector3(0, 5, 0);
		wall.gameObject.AddComponent<OrdenaPelaProfundidade>().ehStatic = true;
		Frames(1);
		// The order is minus the y plus Offset: 10 + 5 gives -15 for the sprite, and 30 gives -30
		// for the wall.
		Assert.Equal(-15, sp.sortingOrder);
		Assert.Equal(-30, wsp.sortingOrder);
		e.y = 20;
		wall.y = 50;
		Frames(1);
		Assert.Equal(-25, sp.sortingOrder);
		// The sprite follows its entity (20 + 5 gives -25), but the static wall keeps its first
		// -30.
		Assert.Equal(-30, wsp.sortingOrder);
	}

	[Fact]
	public void SpriteSwitchesLightShadowAndVisibility()
	{
		GameObject go = new GameObject("lamp");
		SpriteRenderer sp = go.AddComponent<SpriteRenderer>();
		sp.enabled = false;
		go.AddComponent<LightEnable>();
		go.AddComponent<AtivaSpriteShadow>();
		SpriteRenderer child = Child(go, "c").AddComponent<SpriteRenderer>();
		ActivateObjectWhenVisible v = go.AddComponent<ActivateObjectWhenVisible>();
		Frames(1);
		// One frame enables the renderer and turns on shadows for it and for its child.
		Assert.True(sp.enabled && sp.castShadows && child.castShadows && child.receiveShadows);
		go.SendMessage("OnBecameInvisible");
		// The visibility messages sent with SendMessage switch IsAlive.
		Assert.False(v.IsAlive);
		go.SendMessage("OnBecameVisible");
		Assert.True(v.IsAlive);
	}
}
