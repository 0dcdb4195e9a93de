/*
 * Tests of the robot level scenes that load them with Game's Load and steer the robot through
 * Player's pointer and touch helpers or through Input.axes. They move the robot and other objects
 * by hand and let time pass in 0.02 s frames. Then they check positions, velocities, scales,
 * textures, saved PlayerPrefs keys and which scene is loaded. Scenes named "2_12", "3_4" and "1_3"
 * are added with Host.AddScene on the same level builder, and the asserts on them look at what the
 * name changes: the digits shown, the temper state and the next scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 1, "1_1": the robot level.</summary>
public class RobotLevel : Game {
	/// <summary>
	/// Found by name on every use, so after a Load it is the new scene's robot. Once the robot is
	/// destroyed, Find returns null and Bot throws.
	/// </summary>
	static Robot Bot { get { return Find<Robot>("robot"); } }
	/// <summary>
	/// The 1f makes the division floating-point; without it, an 800 × 480 screen would give 1
	/// instead of 1.667. Prop × 5 is used below as half the width of the view.
	/// </summary>
	static float Prop { get { return 1f * Screen.width / Screen.height; } }

	/// <summary>
	/// A unit box at the robot's depth, z = 10, that is neither a trigger nor a body. In this
	/// engine it is noticed only by rays and by trigger messages when it overlaps a trigger
	/// collider.
	/// </summary>
	static GameObject Block(float x, float y) {
		var block = new GameObject("block");
		block.transform.position = new Vector3(x, y, 10);
		block.AddComponent<BoxCollider>();
		return block;
	}

	[Fact]
	public void LevelStartPlacesCameraButtonsAndTheLevelNumber() {
		Load(0);
		// Added after Load(0), "2_12" and "3_4" become scenes 3 and 4. The asserts show f holding
		// the world digit, t the last digit and t2 the tens, so "2_12" gives 2, 1 and 2.
		Host.AddScene("2_12", Scenes.RobotLevel);
		Host.AddScene("3_4", Scenes.RobotLevel);
		Load(1);
		clicker c = Camera.main.GetComponent<clicker>();
		Assert.Equal(Prop * 5 - 1.5f, c.q.transform.localPosition.x, 3);
		Assert.Equal(-Prop * 5 + 1.5f, c.w.transform.localPosition.x, 3);
		Assert.Equal("digit 1", Shows(c.f));
		Assert.Equal("digit 1", Shows(c.t));
		Assert.Equal(1, Find<temper>("temper").state);
		Load(3);
		c = Camera.main.GetComponent<clicker>();
		Assert.Equal(new[] { "digit 2", "digit 1", "digit 2" }, new[] { c.f, c.t2, c.t }.Select(Shows));
		Assert.Equal(2, Find<temper>("temper").state);
		Load(4);
		c = Camera.main.GetComponent<clicker>();
		Assert.Equal(new[] { "digit 3", "digit 4" }, new[] { c.f, c.t }.Select(Shows));
	}

	[Fact]
	public void PointerAndTouchPressAndClickGameButtons() {
		Load(1);
		Player.PointAt(Find("game button 5"));
		Player.Frames(1);
		// Hovering alone must not pause; pressing and releasing over button 5 does.
		Assert.Equal(1, Time.timeScale);
		Player.Press();
		Player.Release();
		Assert.Equal(0, Time.timeScale);
		Application.platform = RuntimePlatform.Android;
		Input.touches.Add(new Touch { position = Player.OnScreen(Find("game button 6").transform.position), phase = TouchPhase.Began });
		Player.Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("act", Shows(Find<gamebuttons>("game button 6").child));
		Input.touches[0] = new Touch { position = Input.touches[0].position, phase = TouchPhase.Ended };
		Player.Frames(1);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SideButtonRollsTheRobotLeftAfterHalfASecondUpToFive() {
		Load(1);
		float x = Bot.transform.position.x;
		Quaternion wheel = Bot.wheels[0].transform.rotation;
		Player.PointAt(Find("game button 7"));
		// Seconds(0.4f) is 20 frames and the later Seconds(0.6f) is 30 more. So the robot must not
		// have moved at 0.4 s, yet be over a unit to the left by 1 s, with only PointAt and no
		// Press.
		Seconds(0.4f);
		Assert.Equal(x, Bot.transform.position.x);
		Seconds(0.6f);
		Assert.True(Bot.transform.position.x < x - 1);
		Assert.Equal(-5, Bot.rigidbody.velocity.x);
		Assert.NotEqual(wheel, Bot.wheels[0].transform.rotation);
		Input.mousePosition = Vector3.zero;
		Input.axes["Horizontal"] = -1;
		Player.Frames(2);
		Assert.Equal(-5 + 0.46f, Bot.rigidbody.velocity.x, 3);
	}

	[Fact]
	public void ButtonsDoNothingWhilePaused() {
		Load(1);
		// The first 0.6 s get past the start delay the side-button test shows, so the pause alone
		// must keep the robot still.
		Seconds(0.6f);
		Time.timeScale = 0;
		Player.PointAt(Find("game button 7"));
		Player.Frames(3);
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Player.Frames(2);
		Assert.Equal(0, Bot.rigidbody.velocity.x);
	}

	[Fact]
	public void TouchingSideSensorBlocksThatWayOnly() {
		Load(1);
		Bot.transform.position = new Vector3(0.3f, 0, 10);
		Seconds(0.6f);
		Assert.True(Bot.c2);
		Assert.False(Bot.c1);
		// At x = 0.3 the robot is expected to be touching something on its c2 side. Horizontal −1
		// is blocked there, while +1, as checked next, still gives negative x velocity.
		Input.axes["Horizontal"] = -1;
		Player.Frames(5);
		Assert.Equal(0, Bot.rigidbody.velocity.x);
		Input.axes["Horizontal"] = 1;
		Player.Frames(1);
		Assert.True(Bot.rigidbody.velocity.x < 0);
		Bot.rigidbody.velocity = Vector3.zero;
		Bot.transform.position = new Vector3(-10, 0, 10);
		// The block sits 0.75 to the left of the robot at x = −10 and 0.8 above it. It is expected
		// to set c1, after which the +1 still held gives no x velocity.
		Block(-10.75f, 0.8f);
		Player.Frames(3);
		Assert.True(Bot.c1);
		Bot.rigidbody.velocity = Vector3.zero;
		Player.Frames(5);
		Assert.Equal(0, Bot.rigidbody.velocity.x);
	}

	[Fact]
	public void UpAndDownStretchWithinZeroToOne() {
		Load(1);
		Bot.transform.position = new Vector3(-3, 2, 10);
		Seconds(0.6f);
		float up = Bot.Up.transform.localPosition.x, y = Bot.transform.position.y;
		Player.PointAt(Find("game button 9"));
		Seconds(1);
		Assert.InRange(Bot.arms.transform.localScale.x, 0.9f, 1);
		Assert.Equal(Bot.arms.transform.localScale.x, Bot.legs.transform.localScale.x);
		Assert.True(Bot.Up.transform.localPosition.x > up);
		Assert.Equal(y, Bot.transform.position.y);
		Player.PointAt(Find("game button 10"));
		Seconds(1);
		Assert.InRange(Bot.arms.transform.localScale.x, 0, 0.1f);
	}

	[Fact]
	public void TopSensorStopsStretchingAndU1Climbs() {
		Load(1);
		Seconds(0.6f);
		// The block goes 0.6 above U0 here, and further down 0.6 to the left of U1. The first must
		// hold arms at their scale against Vertical +1 while −1 still shrinks them; the second
		// makes +1 lift the robot.
		Block(Bot.U0.transform.position.x, Bot.U0.transform.position.y + 0.6f);
		Player.Frames(2);
		float arms = Bot.arms.transform.localScale.x;
		Input.axes["Vertical"] = 1;
		Player.Frames(5);
		Assert.Equal(arms, Bot.arms.transform.localScale.x);
		Input.axes["Vertical"] = -1;
		Player.Frames(5);
		Assert.True(Bot.arms.transform.localScale.x < arms);

		Load(1);
		Seconds(0.6f);
		Block(Bot.U1.transform.position.x - 0.6f, Bot.U1.transform.position.y);
		float y = Bot.transform.position.y;
		Input.axes["Vertical"] = 1;
		Player.Frames(5);
		Assert.True(Bot.transform.position.y > y + 0.1f);
	}

	[Fact]
	public void CameraFollowsTheRobotBetweenItsTwoLimits() {
		Load(1);
		Transform cam = Camera.main.transform;
		// The camera's x is expected between −30 + 1.4 + Prop × 5 and −Prop × 5. For Prop = 1.5
		// those limits are −21.1 and −7.5: the robot at −8 gives −7.5, at −14 the camera follows,
		// and at −25 it stops at −21.1.
		Bot.transform.position = new Vector3(-8, 0, 10);
		Player.Frames(1);
		Assert.Equal(-Prop * 5, cam.position.x, 3);
		Bot.transform.position = new Vector3(-14, 0, 10);
		Player.Frames(1);
		Assert.Equal(-14, cam.position.x, 3);
		Bot.transform.position = new Vector3(-25, 0, 10);
		Player.Frames(1);
		Assert.Equal(-30 + 1.4f + Prop * 5, cam.position.x, 3);
	}

	[Fact]
	public void PassingTheEndSavesProgressAndLoadsTheNextLevel() {
		Load(1);
		// x = −31 is past the end. The next scene is expected between 0.3 and 0.7 s, with the
		// finished level's key (here "0") set to 2 and the next level's key ("1") set to 1.
		Bot.transform.position = new Vector3(-31, 0, 10);
		Seconds(0.3f);
		Assert.Equal(1, Application.loadedLevel);
		Seconds(0.4f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Assert.Equal(2, PlayerPrefs.GetInt("0"));

		Host.AddScene("1_3", Scenes.RobotLevel);
		// From "1_3" at index 3, the game is expected to return to scene 0, saving keys "2" and
		// "3" the same way.
		Load(3);
		Bot.transform.position = new Vector3(-31, 0, 10);
		Seconds(0.7f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("3"));
		Assert.Equal(2, PlayerPrefs.GetInt("2"));

		// A higher saved value, 4, is expected to survive finishing the level again.
		PlayerPrefs.SetInt("1", 4);
		Load(1);
		Bot.transform.position = new Vector3(-31, 0, 10);
		Seconds(0.7f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("1"));
	}

	[Fact]
	public void BulletKillsTheRobotWhichBreaksUpAndTheLevelReloads() {
		Load(1);
		Vector3 up = Bot.Up.transform.position;
		GameObject prefab = Find<turrel>("turret").bullet;
		// The turret's prefab gives a live bullet 1.5 to the left of the robot. After one frame it
		// is expected to have moved toward the robot.
		GameObject shot = (GameObject)Object.Instantiate(prefab, Bot.transform.position + new Vector3(-1.5f, 0, 0), Quaternion.Euler(0, 180, 0));
		Player.Frames(1);
		Assert.True(shot.transform.position.x > Bot.transform.position.x - 1.5f);
		Seconds(0.2f);
		// Assert.True with == is used because the engine's == treats a destroyed object as null,
		// while Assert.Null compares references. So clicker.bot, checked below with Assert.Null,
		// must be a real null.
		Assert.True(shot == null);
		Assert.Null(Find("robot"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Null(Camera.main.GetComponent<clicker>().bot);
		Assert.Equal(up.ToString(), Find("wreck(Clone)").transform.FindChild("Up").position.ToString());
		Seconds(2);
		Assert.NotNull(Find("robot"));
		Assert.Null(Find("wreck(Clone)"));
	}

	[Fact]
	public void ShipDamagesEveryTriggerAndStays() {
		Load(1);
		var ship = new GameObject("ship");
		ship.AddComponent<BoxCollider>().isTrigger = true;
		ship.AddComponent<ship>();
		ship.transform.position = Bot.transform.position;
		Player.Frames(2);
		Assert.Null(Find("robot"));
		Assert.NotNull(Find("ship"));
	}

	[Fact]
	public void TurretFiresAfterItsDelayThenEveryIntervalWithSpark() {
		Load(1);
		turrel turret = Find<turrel>("turret");
		// 2.9 s is 145 frames. The first shot falls between 2.9 and 3.1 s, the spark is off again
		// by 3.5 s, and the second shot comes between 4.2 and 4.5 s.
		Seconds(2.9f);
		Assert.Null(Find("bullet(Clone)"));
		Assert.False(turret.spark.active);
		Seconds(0.2f);
		Assert.NotNull(Find("bullet(Clone)"));
		Assert.True(turret.spark.active);
		Seconds(0.4f);
		Assert.False(turret.spark.active);
		Seconds(0.7f);
		Assert.Single(GameObject.FindObjectsOfType(typeof(bullet)));
		Seconds(0.3f);
		Assert.Equal(2, GameObject.FindObjectsOfType(typeof(bullet)).Length);
		Assert.True(Find("bullet(Clone)").transform.position.x < turret.spark.transform.position.x);
	}

	[Fact]
	public void PlatformShuttlesWhileNothingIsBelowAndCarriesThePlayer() {
		Load(1);
		platf platform = Find<platf>("platform");
		float min = 0;
		// 450 frames are 9 s of travel. The platform is expected to reach x −16 to one decimal
		// place and end up back between −13 and −12.
		for (int i = 0; i < 450; i++) {
			Player.Frames(1);
			min = System.Math.Min(min, platform.transform.position.x);
		}
		Assert.Equal(-16, min, 1);
		Assert.InRange(platform.transform.position.x, -13, -12);
		Assert.Equal("platform act", Shows(platform.gameObject));
		Block(platform.transform.position.x, -5.2f);
		Player.Frames(1);
		float x = platform.transform.position.x;
		Player.Frames(5);
		Assert.Equal(x, platform.transform.position.x);
		Assert.Equal("platform pass", Shows(platform.gameObject));

		// The robot needs two frames on the platform before it becomes the platform's child. It
		// loses that parent once moved up to y = 3.
		Bot.transform.position = new Vector3(x, -3.2f, 10);
		Player.Frames(1);
		Assert.Null(Bot.transform.parent);
		Player.Frames(1);
		Assert.Equal(platform.transform, Bot.transform.parent);
		Bot.transform.position = new Vector3(x, 3, 10);
		Player.Frames(1);
		Assert.Null(Bot.transform.parent);
	}

	[Fact]
	public void SwitchPushedUpTurnsGreenAndRaisesItsDoor() {
		Load(1);
		knopka button = Find<knopka>("switch");
		Transform door = button.door.transform;
		button.transform.position = button.transform.position + new Vector3(0, 0.4f, 0);
		Player.Frames(2);
		Assert.NotEqual("green", Shows(button.gameObject));
		button.transform.position = button.transform.position + new Vector3(0, 0.2f, 0);
		Seconds(1);
		Assert.Equal("green", Shows(button.gameObject));
		Assert.Equal(-1.3f, button.transform.position.y, 3);
		Assert.Null(button.rigidbody);
		Assert.Equal(5, door.position.y, 1);
		Seconds(2);
		Assert.Equal(6, door.position.y, 1);

		Load(1);
		button = Find<knopka>("switch");
		button.world = false;
		// With world false the door moves in its own axes. Turned 90° about z, its local up (0, 1,
		// 0) points along −x, so the rise becomes a move to x −19.
		button.door.transform.rotation = Quaternion.Euler(0, 0, 90);
		button.transform.position = button.transform.position + new Vector3(0, 0.6f, 0);
		Seconds(1);
		Assert.Equal(-19, button.door.transform.position.x, 1);
	}

	[Fact]
	public void PauseResumeReplayMenuAndNextButtons() {
		Load(1);
		Player.Tap(Find("game button 5"));
		Assert.Equal(0, Time.timeScale);
		Player.Tap(Find("game button 6"));
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("pause"));
		Player.Tap(Find("game button 5"));
		Seconds(1);
		Player.Tap(Find("game button 2"));
		Assert.Equal(1, Time.timeScale);
		// timeSinceLevelLoad back at 0 after a second of play shows that button 2 reloaded the
		// level.
		Assert.Equal(0, Time.timeSinceLevelLoad);
		Player.Tap(Find("game button 5"));
		Player.Tap(Find("game button 3"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Application.loadedLevel);
		Load(1);
		Player.Tap(Find("game button 5"));
		Player.Tap(Find("game button 4"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Host.AddScene("1_3", Scenes.RobotLevel);
		Load(3);
		Player.Tap(Find("game button 5"));
		Player.Tap(Find("game button 4"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PressedTextureWhileHitExceptStartAndSliderWhenPaused() {
		Load(1);
		Player.PointAt(Find("game button 7"));
		Player.Frames(1);
		Assert.Equal("act", Shows(Find<gamebuttons>("game button 7").child));
		Input.mousePosition = Vector3.zero;
		Player.Frames(1);
		Assert.Equal("pass", Shows(Find<gamebuttons>("game button 7").child));
		gamebuttons start = Find<gamebuttons>("game button 9");
		// clas = 1 makes button 9 the kind the test name calls start. While timeScale is 0 it must
		// keep showing "pass". After resuming, the pointer is moved off and back before "act" is
		// expected.
		start.clas = 1;
		Time.timeScale = 0;
		Player.PointAt(start.gameObject);
		Player.Frames(1);
		Assert.Equal("pass", Shows(start.child));
		Time.timeScale = 1;
		Player.Frames(1);
		Input.mousePosition = Vector3.zero;
		Player.Frames(1);
		Player.PointAt(start.gameObject);
		Player.Frames(1);
		Assert.Equal("act", Shows(start.child));
	}
}
