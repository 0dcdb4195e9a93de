/*
 * Loads scene 2 and drives the wolf level frame by frame with Load, Find, Seconds and Player, then
 * checks object names, positions, the shown animation frame, lives and saved PlayerPrefs. Static
 * helpers read the lives counter, the shown wolf frame, the wolves still walking, and force a win.
 * Each test starts with Load(2), and the final test sets PlayerPrefs before loading.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Scene 2, "1_2": the wolf level.</summary>
public class WolfLevel : Game {
	static hearts_killers Lives { get { return Object.FindObjectOfType<hearts_killers>(); } }

	/// <summary>
	/// Index of the first active entry in wolf.wolfs, or -1 if none is active. The tests expect 10
	/// once the wolf has been killed.
	/// </summary>
	static int Shown(wolf_animator wolf) { return Array.FindIndex(wolf.wolfs, f => f.active); }

	static wolf_animator[] Walking() {
		// A killed wolf is reparented under the camera, as DeadWolfFallsUnderTheCameraAndIsRemoved
		// checks, so this filter keeps only the living wolves.
		return Object.FindObjectsOfType(typeof(wolf_animator)).Cast<wolf_animator>().Where(w => w.transform.parent != Camera.main.transform).ToArray();
	}

	/// <summary>
	/// Lives are set before the winner prefab is spawned at the camera pose, so the stars checked
	/// afterwards follow the given count. One frame then lets the spawned menu run.
	/// </summary>
	static void Win(int lives) {
		Lives.lives = lives;
		Transform cam = Camera.main.transform;
		Object.Instantiate(Find<Wolf_spwnr>("WolfSpawner").winner, cam.position, cam.rotation);
		Player.Frames(1);
	}

	[Fact]
	public void WavesFollowInTurnThenTheWinnerAppears() {
		Load(2);
		Assert.NotNull(Find("stack 1(Clone)"));
		Assert.Null(Find("stack 2(Clone)"));
		Find("wolf").SendMessage("die");
		Player.Frames(2);
		Assert.Null(Find("stack 1(Clone)"));
		Assert.Equal(2, Find("stack 2(Clone)").transform.childCount);
		foreach (wolf_animator wolf in Walking()) wolf.SendMessage("die");
		Player.Frames(2);
		Assert.Null(Find("lift"));
		// The winner must not exist 1.9 s after the last wave dies, but must exist by 2.1 s.
		Seconds(1.9f);
		Assert.Null(Find("winner(Clone)"));
		Seconds(0.2f);
		Assert.Equal(Camera.main.transform.position.x, Find("winner(Clone)").transform.position.x);
	}

	[Fact]
	public void WolfWalksInflatesRisesTakesALifeAndWalksOn() {
		Load(2);
		wolf_animator wolf = Find<wolf_animator>("wolf");
		var frames = new int[4];
		// The 0.04 s offset puts each 0.1 s sample inside a different walk frame, which gives 0,
		// 1, 2, 1.
		Seconds(0.04f);
		for (int i = 0; i < 4; i++) {
			frames[i] = Shown(wolf);
			Seconds(0.1f);
		}
		Assert.Equal(new[] { 0, 1, 2, 1 }, frames);
		Seconds(2.7f);
		Assert.Equal(10, wolf.transform.position.x);
		Assert.InRange(Shown(wolf), 3, 5);
		Assert.False(wolf.q1.active);
		Seconds(0.7f);
		Assert.True(wolf.q1.active && wolf.q2.active);
		Assert.InRange(Shown(wolf), 6, 8);
		Assert.True(wolf.transform.position.y > -3);
		// Steps one frame at a time until a life is lost, with a cap of 300 frames so the test
		// cannot hang.
		for (int i = 0; i < 300 && Lives.lives == 3; i++) Player.Frames(1);
		Assert.Equal(3, wolf.transform.position.y);
		Assert.Equal(2, Lives.lives);
		Player.Frames(1);
		Assert.InRange(Shown(wolf), 0, 2);
		Assert.True(wolf.transform.position.x < 10);
		// Placing the wolf at x 2.05 brings it to the rabbit. Within three frames it shows frame 9
		// and the rabbit is gone.
		wolf.transform.position = new Vector3(2.05f, 3, 10);
		Player.Frames(3);
		Assert.Equal(9, Shown(wolf));
		Assert.Null(Find("rabbit"));
	}

	[Fact]
	public void DeadWolfFallsUnderTheCameraAndIsRemoved() {
		Load(2);
		wolf_animator wolf = Find<wolf_animator>("wolf");
		wolf.SendMessage("die");
		Player.Frames(1);
		Assert.Equal(10, Shown(wolf));
		Assert.Equal(Camera.main.transform, wolf.transform.parent);
		Assert.True(wolf.transform.position.y < -3);
		Seconds(0.6f);
		Assert.True(wolf == null);
	}

	[Fact]
	public void EachLostLifeSendsAHeartThatKillsTheWolf() {
		Load(2);
		GameObject wolf = Find("wolf");
		// Four hits against three lives: lives stop at 0 and only three "lost" markers appear.
		for (int i = 0; i < 4; i++) Lives.SendMessage("killme", wolf);
		Player.Frames(1);
		Assert.Equal(0, Lives.lives);
		Assert.Equal(3, GameObject.FindObjectsOfType(typeof(Renderer)).Count(r => r.name == "lost(Clone)"));
		GameObject first = Find("heart 1");
		Seconds(1.1f);
		Assert.True(first.transform.position.x > 10);
		Assert.NotEqual(10, Shown(wolf.GetComponent<wolf_animator>()));
		Seconds(0.4f);
		Assert.Equal(10, Shown(wolf.GetComponent<wolf_animator>()));
		Assert.Equal(1, first.GetComponent<AudioSource>().plays);
		Seconds(0.7f);
		Assert.True(first == null);
	}

	[Fact]
	public void LiftFollowsThePointerWithinItsRangeAndCarriesTheRabbit() {
		Load(2);
		GameObject lift = Find("lift"), rabbit = Find("rabbit");
		Quaternion wheel = rabbit.GetComponent<rabbit>().wheel.transform.rotation;
		// 0.25 is exact in binary, so y reaches exactly 2. The extra frame at that point lets the
		// lift and rabbit settle before the checks.
		for (float y = 0; y <= 5; y += 0.25f) {
			Input.mousePosition = Player.OnScreen(new Vector3(0.8f, y, 5));
			Player.Frames(y == 2 ? 2 : 1);
			if (y == 2) {
				Assert.Equal(2, lift.transform.position.y, 3);
				Assert.Equal(2, rabbit.transform.position.y, 3);
				Assert.Equal(2.65f, rabbit.GetComponent<rabbit>().r2.transform.localScale.y, 3);
				Assert.NotEqual(wheel, rabbit.GetComponent<rabbit>().wheel.transform.rotation);
			}
		}
		// With the pointer at y 5, the lift stays inside its upper range of 3.7 to 4.
		Assert.InRange(lift.transform.position.y, 3.7f, 4);
		// With timeScale at 0, moving the pointer down must leave the lift where it is.
		Time.timeScale = 0;
		Input.mousePosition = Player.OnScreen(new Vector3(0.8f, 2, 5));
		Player.Frames(1);
		Assert.InRange(lift.transform.position.y, 3.7f, 4);
	}

	[Fact]
	public void RightButtonShootsOncePerDeltaAndABalloonHitBringsTheWolfDown() {
		Load(2);
		rabbit r = Find<rabbit>("rabbit");
		Input.SetMouseButton(1, true);
		// After 0.45 s of holding the button there is no bullet yet. By 1.15 s there are two
		// shots, and each played a sound.
		Seconds(0.45f);
		Assert.Empty(Object.FindObjectsOfType(typeof(bullet)));
		Seconds(0.7f);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(bullet)).Length);
		Assert.Equal(2, r.audio.plays);
		Input.SetMouseButton(1, false);
		Seconds(2.7f);
		wolf_animator wolf = Find<wolf_animator>("wolf");
		// The bullet is spawned half a unit left of balloon q1 so that it hits within three
		// frames.
		Object.Instantiate(r.bull, wolf.q1.transform.position + new Vector3(-0.5f, 0, 0), r.transform.rotation);
		Player.Frames(3);
		Assert.Equal(10, Shown(wolf));
	}

	[Fact]
	public void DeadRabbitIsThrownAndTheDeadMenuShowsLater() {
		Load(2);
		Find("rabbit").SendMessage("die");
		Player.Frames(2);
		Assert.Null(Find("rabbit"));
		Assert.Null(Find("lift"));
		var wreck = Find<Rigidbody2D>("dead rabbit(Clone)");
		Assert.True(wreck.velocity.y > 0 && wreck.angularVelocity < 0);
		Seconds(1.5f);
		Assert.Null(Find("game button 3"));
		Seconds(0.6f);
		Assert.NotNull(Find("game button 3"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 1)]
	[InlineData(2, 2)]
	[InlineData(3, 3)]
	public void WinGivesStarsFromLivesAndSavesThem(int lives, int stars) {
		Load(2);
		Win(lives);
		Player.Frames(1);
		Assert.Equal(stars, new[] { "star 1", "star 2", "star 3" }.Count(s => Find<Win_menu>("winner(Clone)").transform.FindChild(s) != null));
		Assert.Equal(stars + 1, PlayerPrefs.GetInt("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("2"));
	}

	[Fact]
	public void WinKeepsTheBestResultAndShrinksTheStarsInTurn() {
		// A worse later win must not overwrite these stored values.
		PlayerPrefs.SetInt("1", 3);
		PlayerPrefs.SetInt("2", 2);
		Load(2);
		Win(1);
		Assert.Equal(3, PlayerPrefs.GetInt("1"));
		Assert.Equal(2, PlayerPrefs.GetInt("2"));
		Load(2);
		Win(3);
		Assert.Equal(4, PlayerPrefs.GetInt("1"));
		Win_menu win = Find<Win_menu>("winner(Clone)");
		// star1 starts near 8 and shrinks to 2 by 1.1 s, and only then is star2 shown. star3
		// reaches 2 about 2.2 s later.
		Assert.InRange(win.star1.transform.localScale.x, 7.5f, 8);
		Assert.False(win.star2.active);
		Seconds(1.1f);
		Assert.Equal(2, win.star1.transform.localScale.x);
		Assert.True(win.star2.active && !win.star3.active);
		Seconds(2.2f);
		Assert.Equal(2, win.star3.transform.localScale.x);
	}
}
