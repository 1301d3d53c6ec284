/*
 * Tests the menu buttons and the ending screen. Each one fades out through a copied fade prefab,
 * and about 120 frames later it loads a level or asks the host to quit.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class MenusTests : Scene
{
	[Fact]
	public void EachMenuButtonFadesOutThenActsOnceLeavingTheOldListeners()
	{
		GameObject fade = Made.Prefab("fade");
		MenuButtons[] menu = new MenuButtons[3];
		for (int i = 0; i < 3; i++)
			(menu[i] = new GameObject("menu").AddComponent<MenuButtons>()).fadeout = fade;
		Frames(1);
		BaseBehavior.AddListener(fade, "DisplayText");
		// Only the first of the three calls acts: one fade copy, then Level1 between 110 and 120
		// frames, with no quit and no Credits.
		menu[0].StartGame();
		menu[0].ExitGame();
		menu[0].Credits();
		Frames(110);
		Assert.Single(Made.Copies("fade"));
		Assert.Equal("", Application.loadedLevelName);
		Frames(10);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(Host.QuitRequested);
		// Once the level has loaded, sending DisplayText logs the line for a message with no
		// listener, so the fade's registration is gone.
		BaseBehavior.MySendMessage("DisplayText", "", null);
		Assert.Contains("Mensagem não cadastrada: DisplayText", log.ToString());

		menu[1].Credits();
		Frames(121);
		Assert.Equal("Credits", Application.loadedLevelName);
		menu[2].ExitGame();
		Frames(121);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TheEndingWaitsForAKeyThenFadesBackToTheMenu()
	{
		new GameObject("end").AddComponent<Ending>().fadeout = Made.Prefab("fade");
		Frames(30);
		// Nothing fades during the first 30 frames; the fade begins only on the frame Jump is
		// held.
		Assert.Empty(Made.Copies("fade"));
		Host.Hold("Jump");
		Frames(1);
		Assert.Single(Made.Copies("fade"));
		Frames(110);
		Assert.Equal("", Application.loadedLevelName);
		Frames(10);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
