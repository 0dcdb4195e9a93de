/*
 * Tests of the menu that load it with Game's Load and drive it with Player's point, press, release
 * and tap helpers, raw touches, or click messages sent straight to buttons. They then check
 * objects found by name, the texture each shows, PlayerPrefs keys, menucamera.state and what
 * Application and Time record. PlayerPrefs values set before a Load are the ones the loaded menu
 * is expected to read. MenuCamera and Control look up Camera.main on every use, so after each Load
 * they belong to the new scene's camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 0: the menu, played by the player's input where the player has one.</summary>
public class Menu : Game {
	static menucamera MenuCamera { get { return Camera.main.GetComponent<menucamera>(); } }
	static Control Control { get { return Camera.main.GetComponent<Control>(); } }

	/// <summary>Presses at the object, moves by dx pixels, and releases there.</summary>
	static void Drag(GameObject from, float dx) {
		Player.PointAt(from);
		Player.Press();
		// The mouse is moved directly, without PointAt, and one frame runs with the button still
		// held there, so the release comes dx pixels from where the press began.
		Input.mousePosition = Input.mousePosition + new Vector3(dx, 0, 0);
		Player.Frames(1);
		Player.Release();
	}

	static void OpenWorldScreen() {
		Load(0);
		Player.Tap(Find("button 1"));
	}

	[Fact]
	public void ControlMakesTwentyLevelButtonsInFourRowsOfFive() {
		Load(0);
		// The twenty buttons are children of Control.parent. Rounding to 3 places lets small float
		// errors fold into five x columns from −2 to 2 and four y rows at −3, −1, 1 and 3, which
		// gives 5 × 4 = 20 slots.
		Transform parent = Control.parent.transform;
		Transform[] buttons = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
		Assert.Equal(20, buttons.Length);
		Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), buttons.Select(b => b.name).OrderBy(int.Parse));
		Assert.Equal(new[] { -2f, -1, 0, 1, 2 }, buttons.Select(b => (float)System.Math.Round(b.position.x, 3)).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -3f, -1, 1, 3 }, buttons.Select(b => (float)System.Math.Round(b.position.y, 3)).Distinct().OrderBy(y => y));
	}

	[Fact]
	public void ButtonShowsPressedWhileHeldAndIdleWhenLeftOrMuted() {
		Load(0);
		button play = Find<button>("button 1");
		Player.PointAt(play.gameObject);
		Player.Press();
		Assert.Equal("act", Shows(play.child));
		Input.mousePosition = Vector3.zero;
		Player.Release();
		Assert.Equal("pass", Shows(play.child));
		// A click with argument 0 is expected to leave the menu in place, unlike tapping button 1
		// in OpenWorldScreen.
		play.SendMessage("click", 0);
		Player.Frames(1);
		Assert.NotNull(Find("menu"));

		// Muted before the load, the sound button starts on the textures ending in 1. Each release
		// on it flips the volume between 0 and 1 and switches the texture set with it.
		AudioListener.volume = 0;
		Load(0);
		button sound = Find<button>("button 4");
		Assert.Equal("pass1", Shows(sound.child));
		Player.PointAt(sound.gameObject);
		Player.Press();
		Assert.Equal("act1", Shows(sound.child));
		Player.Release();
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("pass", Shows(sound.child));
		Player.Tap(sound.gameObject);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("pass1", Shows(sound.child));
	}

	[Fact]
	public void PlayAndBackButtonsSwitchScreens() {
		OpenWorldScreen();
		Assert.Null(Find("menu"));
		Assert.NotNull(Find("q1"));
		Assert.Equal(2, MenuCamera.state);
		Player.Tap(Find("world 1"));
		Player.Tap(Find("button 12"));
		Assert.Null(Find("q2"));
		Assert.NotNull(Find("w1"));
		Assert.Equal(2, MenuCamera.state);
		Player.Tap(Find("button 11"));
		Assert.NotNull(Find("menu"));
		Assert.Null(Find("q1"));
		Assert.Equal(1, MenuCamera.state);
	}

	[Fact]
	public void QuitAndMoreGamesAskTheApplication() {
		Load(0);
		Player.Tap(Find("button 2"));
		Assert.True(Application.quitAsked);
		Player.Tap(Find("button 3"));
		Assert.Contains("developer", Application.openedURL);
	}

	[Fact]
	public void RatingPromptClosesOrSavesTheVote() {
		PlayerPrefs.SetInt("count", 6);
		Load(0);
		Player.Tap(Find("button 5"));
		Assert.Null(Find("e"));
		Assert.Null(Application.openedURL);
		PlayerPrefs.SetInt("count", 6);
		Load(0);
		Player.Tap(Find("button 6"));
		Assert.Null(Find("e"));
		Assert.Equal(1, PlayerPrefs.GetInt("voted"));
		Assert.Contains("details", Application.openedURL);
	}

	[Fact]
	public void PlayedButtonsAskForARatingEveryTwentiethPlayElseLoad() {
		Load(0);
		button b = Find<button>("button 2");
		// Each clas value gives a click a different effect, and tag, tag0, tag1 and tag2 are the
		// objects it works on. Here they point at other menu buttons, so the asserts can see which
		// ones were shown, destroyed or changed.
		b.clas = 7;
		b.tag = MenuCamera.e;
		b.tag1 = b.tag2 = Find("button 3");
		b.tag0 = Find("button 4");
		b.SendMessage("click", 1);
		Player.Frames(1);
		Assert.NotNull(Find("e"));
		Assert.Null(Find("button 4"));
		Assert.Equal(0, Find<button>("button 3").lvl);
		// With played preset to 21, the clas 8 click is expected to load level 1 rather than ask
		// for a rating.
		PlayerPrefs.SetInt("played", 21);
		b.clas = 8;
		b.SendMessage("click", 1);
		Player.Frames(1);
		Assert.Equal(1, Application.loadedLevel);

		Load(0);
		b = Find<button>("button 2");
		b.clas = 9;
		b.tag = Find("button 3");
		b.tag1 = Find("button 4");
		b.SendMessage("click", 1);
		Player.Frames(1);
		// clas 9 is expected to destroy tag and clone tag1 at the camera's depth. The clone is
		// found by the "(Clone)" suffix that Instantiate adds.
		Assert.Null(Find("button 3"));
		Assert.Equal(Camera.main.transform.position.z, Find("button 4(Clone)").transform.position.z);
		b.clas = 13;
		b.SendMessage("click", 1);
		Assert.Equal(Color.yellow, b.renderer.material.color);
		b.clas = 10;
		// clas 10 is checked from a paused state: it must set timeScale back to 1 and remove the
		// clone made by clas 9.
		Time.timeScale = 0;
		b.SendMessage("click", 1);
		Player.Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("button 4(Clone)"));
	}

	[Fact]
	public void RatingPromptShowsOnTheSeventhStartUnlessVoted() {
		for (int start = 1; start <= 6; start++) {
			Load(0);
			Assert.Null(Find("e"));
		}
		Load(0);
		Assert.NotNull(Find("e"));
		Assert.Equal(0, PlayerPrefs.GetInt("count"));
		PlayerPrefs.SetInt("voted", 1);
		PlayerPrefs.SetInt("count", 6);
		Load(0);
		Assert.Null(Find("e"));
		Assert.Equal(0, PlayerPrefs.GetInt("count"));
	}

	[Fact]
	public void PointerClicksOnlyWhereItWasPressedAndNotInStateZero() {
		Load(0);
		Player.PointAt(Find("button 2"));
		Player.Press();
		Player.PointAt(Find("button 3"));
		Player.Release();
		Assert.False(Application.quitAsked);
		Assert.Null(Application.openedURL);
		Assert.Equal("pass", Shows(Find<button>("button 2").child));
		MenuCamera.state = 0;
		Player.Tap(Find("button 2"));
		Assert.False(Application.quitAsked);
		MenuCamera.state = 1;
		// On Android the test feeds Input.touches instead of the mouse: a Began touch over button
		// 2, one frame, then the same touch as Ended, which must count as the click.
		Application.platform = RuntimePlatform.Android;
		Input.touches.Add(new Touch { position = Player.OnScreen(Find("button 2").transform.position), phase = TouchPhase.Began });
		Player.Frames(1);
		Input.touches[0] = new Touch { position = Input.touches[0].position, phase = TouchPhase.Ended };
		Player.Frames(1);
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void SwipeMovesOneWorldAndStopsAtTheEnds() {
		OpenWorldScreen();
		menuslider slider = Find<menuslider>("w1");
		Drag(Find("world 1"), 300);
		Assert.Equal(0, slider.offset);
		// The five swipes left start on worlds 1 to 5, with Math.Min capping the last at 5. Each
		// swipe moves offset by 18, but the fifth finds the slider already at its end, so offset
		// stops at 4 × 18 = 72.
		for (int world = 2; world <= 6; world++) Drag(Find("world " + System.Math.Min(world - 1, 5)), -300);
		Assert.Equal(72, slider.offset);
		Assert.Equal(-72, Find("w2").transform.localPosition.x);
		Assert.Equal(0, Find("w1").transform.position.x);
		Drag(Find("world 5"), 300);
		Assert.Equal(54, slider.offset);
		Assert.NotNull(Find("q1"));
	}

	[Fact]
	public void ReleaseWithinATenthOfTheScreenIsATap() {
		OpenWorldScreen();
		// A move of exactly a tenth of Screen.width still counts as a tap and opens q2, and one
		// pixel more is a swipe. On an 800-pixel-wide screen, 80 pixels is a tap and 81 slides
		// offset to 18.
		Drag(Find("world 1"), -Screen.width / 10f);
		Assert.NotNull(Find("q2"));
		Player.Tap(Find("button 12"));
		Drag(Find("world 1"), -Screen.width / 10f - 1);
		Assert.Null(Find("q2"));
		Assert.Equal(18, Find<menuslider>("w1").offset);
	}

	[Fact]
	public void SavedKeysOpenWorldsAndSetLevelButtons() {
		// Key "40" alone, with "20" unset, is expected to open world 3. Keys "0" = 2 and "1" = 1
		// feed the first level buttons checked below.
		PlayerPrefs.SetInt("40", 1);
		PlayerPrefs.SetInt("0", 2);
		PlayerPrefs.SetInt("1", 1);
		Load(0);
		Assert.Equal(3, Control.dostupen_mir);
		Assert.Equal(new[] { true, true, false, false }, Control.worlds.Select(w => w.GetComponent<world_loader>().active));
		Assert.Equal(new[] { "world 2", "world 3", "grey 2", "grey 3" }, Control.worlds.Select(Shows));
		Player.Tap(Find("button 1"));
		Find<world_loader>("world 4").SendMessage("click", 2);
		Assert.Null(Find("q2"));
		Player.Tap(Find("world 1"));
		// Level button n reads key n − 1: "0" = 2 and "1" = 1 give cheese_ind 2 and 1, while the
		// unset "2" gives 0 and its button shows "none".
		Assert.Equal(new[] { 2, 1, 0 }, new[] { "1", "2", "3" }.Select(n => Find<button_loader>(n).cheese_ind));
		Assert.True(Find<button_loader>("1").compl.active);
		Assert.False(Find<button_loader>("2").compl.active);
		Assert.Equal("none", Shows(Find<button_loader>("3").child));
	}

	[Fact]
	public void HighestOpenWorldIsTheLastWhoseFirstLevelIsSaved() {
		Load(0);
		Assert.Equal(1, Control.dostupen_mir);
		Assert.Equal(1, Control.lvlstat[0]);
		// At 20 keys a world, "20" and "80" are the first levels of worlds 2 and 5. So the open
		// count jumps to 5 even though worlds 3 and 4 have nothing saved.
		PlayerPrefs.SetInt("20", 1);
		PlayerPrefs.SetInt("80", 1);
		PlayerPrefs.SetInt("79", 3);
		Load(0);
		Assert.Equal(5, Control.dostupen_mir);
		Assert.Equal(2, Control.koll[3]);
	}

	[Fact]
	public void OpenLevelLoadsItsSceneAndLockedOneDoesNothing() {
		// Nineteen scenes follow the three registered ones, so index 21 exists. World 2's level 1
		// is expected at 20 × (2 − 1) + 1 = 21, while its level 2, key "21", stays locked.
		for (int i = 3; i <= 21; i++) Host.AddScene("level " + i, () => { });
		PlayerPrefs.SetInt("20", 1);
		OpenWorldScreen();
		Drag(Find("world 1"), -300);
		Player.Tap(Find("world 2"));
		Player.Tap(Find("2"));
		Assert.NotNull(Find("q2"));
		Player.PointAt(Find("1"));
		Player.Press();
		Player.Release();
		Assert.Equal(21, Application.loadedLevel);
		Assert.Equal(new[] { "bar", "line" }, GUI.drawn.Select(d => d.Value.name));
	}

	[Fact]
	public void LevelStartHidesTheMenuAndShowsTheLoadingScreen() {
		OpenWorldScreen();
		Player.Tap(Find("world 1"));
		load loader = Camera.main.GetComponent<load>();
		// No frame runs after the click, so the menu must already be hidden and load1 active from
		// the click itself.
		Find("1").SendMessage("click", 1);
		Assert.Null(Find("allscene"));
		Assert.True(loader.load1.active);
	}

	[Fact]
	public void BackFromAWorldTwoLevelReopensWorldTwo() {
		PlayerPrefs.SetInt("20", 2);
		Load(0);
		// The temper state set here is expected to carry over the next Load and reopen the menu on
		// world 2's level screen.
		Find("temper").GetComponent<temper>().state = 2;
		Load(0);
		Assert.Null(Find("q1"));
		Assert.NotNull(Find("q2"));
		Assert.Equal(1, MenuCamera.state);
		Assert.Equal(18, Control.w1.GetComponent<menuslider>().offset);
		Assert.Equal(-18, Control.w2.transform.localPosition.x);
		Assert.Equal(2, Find<button_loader>("1").cheese_ind);
		Assert.Equal(2, Find<button_loader>("1").world);
	}

	[Theory]
	[InlineData(SystemLanguage.French, "language 2")]
	[InlineData(SystemLanguage.Russian, "language 8")]
	[InlineData(SystemLanguage.Korean, "language 14")]
	[InlineData(SystemLanguage.English, "pass")]
	public void SystemLanguagePicksTheTexts(SystemLanguage language, string texture) {
		// English keeps the default "pass" texture and the other languages get a numbered
		// "language" texture. In every case the object named "language" is expected to be gone
		// after the load.
		Application.systemLanguage = language;
		Load(0);
		Assert.Equal(texture, Shows(Find<button>("button 1").child));
		Assert.Null(Find("language"));
	}
}
