/*
 * Tests walk the menu scenes the way a player would, through the Play helpers. Each test restarts
 * the program from its initial statics, optionally over its own saved-data file. It then taps
 * screen points or the middle of a drawn label, one frame down and one frame up. It checks what
 * the last frame drew, the sounds in the engine log, MainMenu's statics and the saved file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// the title, then the map screen, then the gun screen
	static void ToGuns(string prefs = null)
	{
		// Start with no prefs gives a fresh temp file, so nothing is saved unless the caller
		// passes data.
		Play.Start(0, prefs);
		Play.Tap(500, 300);
		// The quoted label is found among the texts drawn in the last frame. If it wasn't drawn,
		// Find returns null and the tap fails.
		Play.Tap("\"PLAY\"");
	}

	[Fact]
	public void TitleTapOpensTheMapScreen()
	{
		Play.Start();
		Assert.True(Play.Drew("\"COUNTER SNIPER SHOOT\""));
		Assert.True(Play.Drew("\"TAP TO START\""));
		Play.Tap(500, 300);
		Assert.True(Play.Heard("button"));
		Assert.Equal(1, MainMenu.lever);
		Assert.True(Play.Drew("scenea"));
	}

	[Fact]
	public void MapScreenNumbersTheChosenMapsLevelsAndOpensTheGuns()
	{
		// With lever=3 saved, the first map numbers levels up to "4" and shows 8 locks. With
		// lever1=7, the second map reaches "8" with 4 locks.
		Play.Start(0, Play.Prefs("lever=3\nlever1=7\n"));
		Play.Tap(500, 300);
		Assert.True(Play.Drew("\"4\""));
		Assert.False(Play.Drew("\"5\""));
		Assert.Equal(8, GUI.drawn.Count(d => d.what == "lock"));
		Play.Tap("senb");
		Assert.Equal(1, MainMenu.scenekind);
		Assert.True(Play.Drew("\"8\""));
		Assert.Equal(4, GUI.drawn.Count(d => d.what == "lock"));
		Play.Tap("scened");
		Assert.Equal(3, MainMenu.scenekind);
		Assert.Equal(11, GUI.drawn.Count(d => d.what == "lock"));
		Play.Tap("\"PLAY\"");
		// MainMenu.lever follows the screen: 1 on the map screen, 2 on the gun screen.
		Assert.Equal(2, MainMenu.lever);
		Assert.True(Play.Drew("\"RIFLE\""));
	}

	[Fact]
	public void QuitDialogClosesOnItsRightHalfAndQuitsOnItsLeft()
	{
		Play.Start();
		Play.Tap(500, 300);
		Play.Tap("back");
		Assert.True(Play.Drew("dig"));
		// Both taps are at y 390. x 600 closes the dialog, and x 400 quits.
		Play.Tap(600, 390);
		Assert.False(Play.Drew("dig"));
		Assert.False(Engine.quit);
		Engine.Escape();
		// The dialog only appears once a frame has run after Escape.
		Play.Frames(1);
		Assert.True(Play.Drew("dig"));
		Play.Tap(400, 390);
		Assert.True(Engine.quit);
	}

	// the gun models shown
	static string[] Shown() => new[] { "gewehr43", "MCarabine", "m1garand", "mosin" }.Where(n => GameObject.Find(n) != null).ToArray();

	[Fact]
	public void GunScreenArrowsStepThroughTheGunsAndBackReturns()
	{
		ToGuns(Play.Prefs("golden=35\n"));
		Assert.True(Play.Drew("\"35\""));
		Assert.Equal(new[] { "mosin" }, Shown());
		Play.Tap("nextlab");
		Assert.True(Play.Drew("\"AK47\"") && Play.Drew("\"CLIPS   10\"") && Play.Drew("\"FORCE   40\""));
		Assert.Equal(new[] { "MCarabine" }, Shown());
		Play.Tap("uplab");
		Play.Tap("uplab");
		Assert.True(Play.Drew("\"VSS\"") && Play.Drew("\"CLIPS   20\"") && Play.Drew("\"RATE   0.4\""));
		Assert.Equal(new[] { "gewehr43" }, Shown());
		Play.Tap("back");
		Assert.Equal(1, MainMenu.lever);
		Play.Tap("\"PLAY\"");
		// Escape on the gun screen returns to the map screen, just as back does.
		Engine.Escape();
		Play.Frames(1);
		Assert.Equal(1, MainMenu.lever);
	}

	[Fact]
	public void BuyingAGunTakesItsPriceOrShowsTheLetter()
	{
		string prefs = Play.Prefs("golden=120\n");
		ToGuns(prefs);
		Play.Tap("uplab");
		// At 120 gold this gun is out of reach. The letter shows, and neither gold nor lockgund
		// changes.
		Play.Tap("unlock");
		Assert.True(Play.Drew("letter"));
		Assert.Equal(0, MainMenu.lockgund);
		Assert.Equal(120, MainMenu.golden);
		Play.Tap("nextlab");
		Play.Tap("nextlab");
		// This gun costs 50, leaving 70, which is written at once to the prefs file.
		Play.Tap("unlock");
		Assert.Equal(1, MainMenu.lockgunb);
		Assert.True(Play.Drew("\"70\""));
		Assert.False(Play.Drew("unlock"));
		Assert.Contains("golden=70", File.ReadAllLines(prefs));
		Assert.Contains("lockgunb=1", File.ReadAllLines(prefs));
	}

	[Fact]
	public void PlayLoadsTheBattleOfTheFirstTwoMaps()
	{
		ToGuns();
		Play.Tap("\"PLAY\"");
		Assert.Contains("level 1", Engine.log);
		Assert.True(Play.Heard("go"));
		Assert.Equal(16, control_look.life);
		Assert.Equal(3, animations.bullets);
		Play.Start();
		Play.Tap(500, 300);
		Play.Tap("senb");
		Play.Tap("\"PLAY\"");
		Play.Tap("\"PLAY\"");
		Assert.Contains("level 2", Engine.log);
	}

	[Fact]
	public void PlayOnTheLastTwoMapsAsksToBeatTheFrontLevels()
	{
		Play.Start();
		Play.Tap(500, 300);
		Play.Tap("sceneb");
		Play.Tap("\"PLAY\"");
		Play.Tap("\"PLAY\"");
		Assert.True(Play.Drew("\"Beat the front levers first!\""));
		// Even after two more frames, no battle level has been loaded.
		Play.Frames(2);
		Assert.DoesNotContain("level 1", Engine.log);
		Assert.DoesNotContain("level 2", Engine.log);
		Assert.Equal(2, MainMenu.lever);
	}

	[Fact]
	public void GoldAndBoughtGunsOutliveARestart()
	{
		string prefs = Play.Prefs("golden=60\n");
		ToGuns(prefs);
		Play.Tap("nextlab");
		Play.Tap("unlock");
		// The restart reuses the file, so 60 minus 50 leaves "10", and the gun stays bought.
		ToGuns(prefs);
		Assert.True(Play.Drew("\"10\""));
		Play.Tap("nextlab");
		Assert.False(Play.Drew("unlock"));
	}
}
