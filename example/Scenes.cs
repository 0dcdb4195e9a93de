// The host's part that Unity's scene files would hold: the three scenes built in code on the
// engine stand-in, with blank placeholder textures and only the objects and fields the scripts read.
using UnityEngine;

/// <summary>
/// Each builder runs when Host loads its scene and creates objects by name, position and component,
/// filling the public fields the game scripts read; Program later finds many of them by these
/// names.
/// </summary>
public static class Scenes {
	public static void Register() {
		// AddScene appends, so this order fixes the level indices: menu 0, "1_1" 1, "1_2" 2.
		Host.AddScene("menu", Menu);
		Host.AddScene("1_1", RobotLevel);
		Host.AddScene("1_2", WolfLevel);
	}

	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	static Texture2D[] Texs(string name, int count) {
		var all = new Texture2D[count];
		for (int i = 0; i < count; i++) all[i] = Tex(name + " " + i);
		return all;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, float scale = 1) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}

	/// <summary>An object with a renderer showing a blank texture.</summary>
	static GameObject Shown(string name, GameObject parent, float x, float y, float z, float scale = 1) {
		GameObject go = Make(name, parent, x, y, z, scale);
		go.AddComponent<Renderer>().material.mainTexture = Tex(name);
		return go;
	}

	/// <summary>
	/// The collider is a cube of side size in the object's own units, so a later localScale
	/// stretches it: a world's unit box with scale 6, 4, 1 covers 6 by 4.
	/// </summary>
	static T Collided<T>(string name, GameObject parent, float x, float y, float z, float size = 1) where T : Component, new() {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return go.AddComponent<T>();
	}

	static button Button(int clas, GameObject parent, float x, float y, float z, GameObject tag = null, GameObject tag1 = null, GameObject tag0 = null) {
		var b = Collided<button>("button " + clas, parent, x, y, z, 1.5f);
		b.clas = clas;
		b.tag = tag; b.tag1 = tag1; b.tag0 = tag0;
		b.act = Tex("act"); b.pass = Tex("pass"); b.act1 = Tex("act1"); b.pass1 = Tex("pass1");
		b.child = Shown("child", b.gameObject, 0, 0, 0);
		b.child.renderer.material.mainTexture = b.pass;
		b.gameObject.AddComponent<Renderer>();
		return b;
	}

	static gamebuttons GameButton(int clas, GameObject parent, float x, float y, float z, GameObject w1 = null) {
		var b = Collided<gamebuttons>("game button " + clas, parent, x, y, z, 1.2f);
		b.clas = clas;
		b.w1 = w1;
		b.act = Tex("act"); b.pass = Tex("pass");
		b.child = Shown("child", b.gameObject, 0, 0, 0);
		b.child.renderer.material.mainTexture = b.pass;
		return b;
	}

	/// <summary>
	/// Tagged MainCamera, the tag Unity's Camera.main looks for.
	/// </summary>
	static GameObject Camera(float z) {
		GameObject cam = Make("Main Camera", null, 0, 0, z);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>Scene 0: main menu, world screen, level screen, rating prompt and loading screen.</summary>
	static void Menu() {
		GameObject cam = Camera(-10);
		// Control and menucamera sit on the main camera because menuslider and world_loader fetch
		// them through Camera.main.GetComponent.
		var control = cam.AddComponent<Control>();
		var mc = cam.AddComponent<menucamera>();
		var loader = cam.AddComponent<load>();
		GameObject all = Make("allscene", null, 0, 0, 0);
		GameObject menu = Make("menu", all, 0, 0, 0);
		GameObject q1 = Make("q1", all, 0, 0, 0), q2 = Make("q2", all, 0, 0, 0), e = Make("e", all, 0, 0, -2);
		// w1 is the container the slider puts back at 0, and w2 inside it holds the worlds and is
		// moved to -offset.
		GameObject w1 = Make("w1", q1, 0, 0, 0), w2 = Make("w2", w1, 0, 0, 0);
		var slider = w1.AddComponent<menuslider>();
		// Matches the 18 units between worlds below: showing world 3 gives offset 36, w2 moves to
		// x -36, and world 3, at local x 36, lands at 0.
		slider.shag = 18;
		control.worlds = new GameObject[4];
		for (int n = 1; n <= 5; n++) {
			var world = Collided<world_loader>("world " + n, w2, 18 * (n - 1), 0, 0);
			world.world = n;
			world.transform.localScale = new Vector3(6, 4, 1);
			world.gameObject.AddComponent<Renderer>().material.mainTexture = Tex("world " + n);
			// control.worlds holds only worlds 2 to 5: world n goes to index n - 2, so world 5
			// fills the last of the four slots and world 1 has none.
			if (n > 1) control.worlds[n - 2] = world.gameObject;
		}
		// Button 1 gets menu, q1 and w1 as tag, tag1 and tag0; button 11 gets q1 and menu swapped,
		// button 12 gets q1 and q2.
		Button(1, menu, 0, 1, 0, menu, q1, w1);
		Button(2, menu, 0, -1, 0);
		Button(3, menu, -5, -3.5f, 0);
		Button(4, menu, 5, -3.5f, 0);
		Button(11, q1, -7.5f, -4, -1, q1, menu, w1);
		Button(12, q2, -7.5f, -4, 0, q1, q2, w1);
		Button(5, e, 3, 2, 0, e);
		Button(6, e, 0, -1, 0, e);
		var language = Make("language", null, 0, 0, 0).AddComponent<Languge>();
		// FindChild goes by the name Button gave, so button 1 must already exist here.
		language.gb = new[] { menu.transform.FindChild("button 1").GetComponent<button>().child };
		language.ch = Texs("language", 15);

		control.tex_grey = Texs("grey", 4);
		control.numbers = Texs("number", 20);
		control.parent = Make("parent", q2, 0, 0, 0);
		control.q1 = q1; control.q2 = q2; control.w1 = w1; control.w2 = w2;
		// par2 and but are prefabs, so their temper and button_loader neither run nor turn up in
		// searches until copies are instantiated.
		control.par2 = Host.Prefab("par2");
		control.par2.AddComponent<temper>();
		control.but = Host.Prefab("but");
		var bl = control.but.AddComponent<button_loader>();
		control.but.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
		bl.act = Tex("act"); bl.pass = Tex("pass"); bl.none = Tex("none");
		bl.child = Shown("child", control.but, 0, 0, 0);
		bl.compl = Shown("compl", control.but, 0, 0, 0);
		control.quad = Host.Prefab("quad");
		control.quad.AddComponent<Renderer>();
		mc.e = e;
		mc.container = w1;
		loader.backgroundBar = Tex("bar");
		loader.lineBar = Tex("line");
		// The loading screen object starts inactive, 5 units in front of the camera at z -10.
		loader.load1 = Shown("load1", null, 0, 0, -5);
		loader.load1.active = false;
		// Deactivated last, after all their children exist, so each whole screen starts hidden and
		// only the main menu shows, as Program's first report checks.
		q1.SetActiveRecursively(false);
		q2.SetActiveRecursively(false);
		e.SetActiveRecursively(false);
	}

	/// <summary>
	/// Only marks the box Collided made as a trigger, after T has already been added.
	/// </summary>
	static T Trigger<T>(string name, GameObject parent, float x, float y, float z, float size) where T : Component, new() {
		var c = Collided<T>(name, parent, x, y, z, size);
		c.GetComponent<BoxCollider>().isTrigger = true;
		return c;
	}

	/// <summary>The camera of a level, with clicker and the digits of the level's number.</summary>
	static clicker LevelCamera() {
		// A level camera sits at z 0, the level's objects at z 10 and its button rows, as camera
		// children, at z 5.
		GameObject cam = Camera(0);
		var c = cam.AddComponent<clicker>();
		c.fon = Shown("fon", null, 0, 0, 20);
		c.fon_p = Make("fon_p", null, 0, 0, 20, 2);
		c.f = Shown("f", cam, -1, 4, 5, 0.5f);
		c.t = Shown("t", cam, 1, 4, 5, 0.5f);
		c.t2 = Shown("t2", cam, 0, 4, 5, 0.5f);
		c.num = Texs("digit", 10);
		return c;
	}

	/// <summary>Scene 1, "1_1": the robot drives left past a turret, a platform and a switch to the end.</summary>
	static GameObject Find(GameObject parent, string name) { return parent.transform.FindChild(name).gameObject; }

	/// <summary>
	/// The robot starts at x -3 and end lies at x -30, so the turret at x -20, the switch at x -16
	/// and the platform at x -12 are on its way.
	/// </summary>
	public static void RobotLevel() {
		clicker c = LevelCamera();
		GameObject cam = c.gameObject;
		GameObject robot = Make("robot", null, -3, 0, 10);
		robot.tag = "Player";
		// Euler(0, 0, 90) turns local y to world -x: C1 at local (0, 0.75) lands 0.75 to the
		// robot's left, toward end, and the C2 row lands on its right.
		robot.transform.rotation = Quaternion.Euler(0, 0, 90);
		robot.AddComponent<Rigidbody>();
		robot.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		var bot = robot.AddComponent<Robot>();
		robot.AddComponent<Shar_Health>().wolk = robot;
		// The robot's own x axis points up: Up and Down go along it, the sides along y.
		bot.Up = Shown("Up", robot, 1, 0, 0);
		bot.Down = Shown("Down", robot, -1, 0, 0);
		bot.arms = Shown("arms", robot, 0.5f, 0, 0);
		bot.legs = Shown("legs", robot, -0.5f, 0, 0);
		bot.arms.transform.localScale = bot.legs.transform.localScale = new Vector3(0.5f, 1, 1);
		bot.wheels = new[] { Shown("wheel", bot.Down, 0, 0.6f, 0), Shown("wheel", bot.Down, 0, -0.6f, 0) };
		string[] names = { "C1", "C1_1", "C1_2", "C2", "C2_1", "C2_2" };
		GameObject[] sides = new GameObject[6];
		// i = 0, 1, 2 give local x 0, 0.8, -0.8 at y 0.75 (the C1 row), and i = 3, 4, 5 the same
		// at y -0.75 (the C2 row); local x is world up, so C1_1 sits above C1 and C1_2 below.
		for (int i = 0; i < 6; i++) sides[i] = Trigger<check_trigger>(names[i], robot, (i % 3 == 0 ? 0 : i % 3 == 1 ? 0.8f : -0.8f), i < 3 ? 0.75f : -0.75f, 0, 0.3f).gameObject;
		bot.C1 = sides[0]; bot.C1_1 = sides[1]; bot.C1_2 = sides[2]; bot.C2 = sides[3]; bot.C2_1 = sides[4]; bot.C2_2 = sides[5];
		bot.U0 = Trigger<check_trigger>("U0", bot.Up, 0.6f, 0, 0, 0.3f).gameObject;
		// Up keeps the robot's rotation, so U0 at Up's x 0.6 is above the head and U1 at Up's y
		// 0.75 sits on the side toward end.
		bot.U1 = Trigger<check_trigger>("U1", bot.Up, 0, 0.75f, 0, 0.3f).gameObject;
		bot.D0 = Trigger<check_trigger>("D0", bot.Down, -0.6f, 0, 0, 0.3f).gameObject;
		// Runs after every part, wheel and trigger under the robot exists, so all of them carry
		// Player; the wreck prefab is not under the robot and is not tagged here.
		TagAll(robot.transform, "Player");
		bot.destr = new[] { bot.Up, bot.Down, bot.arms, bot.legs };
		bot.deady = Host.Prefab("wreck");
		// The wreck gets one shown child named after each part in destr: Up, Down, arms and legs.
		foreach (GameObject part in bot.destr) Shown(part.name, bot.deady, 0, 0, 0);
		bot.end = c.end = Make("end", null, -30, 0, 10);
		c.bot = robot;
		Make("floor", null, -15, -2.5f, 10).AddComponent<BoxCollider>().transform.localScale = new Vector3(40, 1, 1);
		Make("wall", null, 1.5f, 0, 10).AddComponent<BoxCollider>().transform.localScale = new Vector3(1, 4, 1);

		var turret = Make("turret", null, -20, 3, 10).AddComponent<turrel>();
		turret.gameObject.AddComponent<AudioSource>();
		turret.spark = Shown("spark", turret.gameObject, -0.6f, 0, 0);
		turret.bullet = Host.Prefab("bullet");
		turret.bullet.AddComponent<bullet>();
		turret.bullet.AddComponent<BoxCollider>().isTrigger = true;
		turret.bullet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		var platform = Collided<platf>("platform", null, -12, -4.5f, 10);
		platform.transform.localScale = new Vector3(3, 0.3f, 1);
		// A plane turned to face the camera, like the level buttons: its own right points to -x.
		platform.transform.rotation = Quaternion.Euler(90, 180, 0);
		platform.gameObject.AddComponent<Renderer>();
		platform.act = Tex("platform act"); platform.pass = Tex("platform pass");
		// The switch at x -16 has its own Rigidbody and a 0.4 box; its door is placed apart at x
		// -18, y 4.
		var button = Collided<knopka>("switch", null, -16, -1.8f, 10, 0.4f);
		button.gameObject.AddComponent<Renderer>().material.mainTexture = Tex("switch");
		button.gameObject.AddComponent<Rigidbody>();
		button.H = 2;
		button.green = Tex("green");
		button.door = Shown("door", null, -18, 4, 10);

		GameButton(8, cam, -7.5f, -4, 5, robot);
		// These buttons are camera children, so they move with the camera; each gets the robot as
		// w1.
		GameButton(7, cam, -5.5f, -4, 5, robot);
		GameButton(9, cam, 7.5f, -2.5f, 5, robot);
		GameButton(10, cam, 7.5f, -4, 5, robot);
		GameObject pause = Make("pause", cam, 0, 0, 4);
		c.q = GameButton(5, cam, 7.5f, 4, 5, pause).gameObject;
		// Found by name, so these lines must stay below the calls that make buttons 8 and 10.
		c.w = Find(cam, "game button 8");
		c.e = Find(cam, "game button 10");
		GameButton(6, pause, 0, 1.5f, 0, pause);
		GameButton(2, pause, 0, 0, 0);
		GameButton(3, pause, 0, -1.5f, 0);
		GameButton(4, pause, 2, 0, 0);
		// Hidden after its four buttons are made, so the panel and all its buttons start hidden;
		// button 5, outside it, gets pause as w1.
		pause.SetActiveRecursively(false);
	}

	static void TagAll(Transform t, string tag) {
		t.gameObject.tag = tag;
		for (int i = 0; i < t.childCount; i++) TagAll(t.GetChild(i), tag);
	}

	/// <summary>A wolf of a wave: walks left, inflates its balloons at L and rises to H.</summary>
	static void Wolf(GameObject stack, float x) {
		GameObject wolf = Make("wolf", stack, x, 0, 0);
		// Turned so that its own back axis, along which it rises, points up.
		wolf.transform.localRotation = Quaternion.Euler(90, 0, 0);
		var w = wolf.AddComponent<wolf_animator>();
		w.wolfs = new GameObject[11];
		for (int i = 0; i < 11; i++) w.wolfs[i] = Shown("frame " + i, wolf, 0, 0, 0);
		w.delta = 0.1f; w.L = 10; w.H = 3; w.L2 = 2;
		// The 90° turn about x sends local -z to world up, so balloons at local z -1.3 hang 1.3
		// above the wolf, 0.3 to each side.
		w.q1 = Trigger<Shar_Health>("balloon 1", wolf, -0.3f, 0, -1.3f, 0.8f).gameObject;
		w.q2 = Trigger<Shar_Health>("balloon 2", wolf, 0.3f, 0, -1.3f, 0.8f).gameObject;
		foreach (GameObject balloon in new[] { w.q1, w.q2 }) {
			balloon.GetComponent<Shar_Health>().wolk = wolf;
			// Balloons start inactive, and Program only aims at wolves whose first balloon has
			// become active.
			balloon.active = false;
		}
	}

	/// <summary>Scene 2, "1_2": wolves float up on balloons while the rabbit on the lift shoots them.</summary>
	static void WolfLevel() {
		clicker c = LevelCamera();
		GameObject cam = c.gameObject;
		var spawner = Make("WolfSpawner", null, 16, -3, 10).AddComponent<Wolf_spwnr>();
		// Stack 1 holds one wolf and stack 2 two, 4 units apart; as prefabs they stay out of play
		// until copies are instantiated.
		GameObject first = Host.Prefab("stack 1"), second = Host.Prefab("stack 2");
		first.AddComponent<stack>();
		second.AddComponent<stack>();
		Wolf(first, 0);
		Wolf(second, 0);
		Wolf(second, 4);
		spawner.stacks = new[] { first, second };
		spawner.stack_index = new[] { 0, 1 };
		spawner.winner = Host.Prefab("winner");
		// Win_menu lives in a prefab, so Program's search for it finds nothing until a winner copy
		// is instantiated.
		var win = spawner.winner.AddComponent<Win_menu>();
		win.star1 = Shown("star 1", spawner.winner, -2, 2, 5);
		win.star2 = Shown("star 2", spawner.winner, 0, 2, 5);
		win.star3 = Shown("star 3", spawner.winner, 2, 2, 5);
		GameButton(2, spawner.winner, -3, -2, 5);
		GameButton(3, spawner.winner, 0, -2, 5);
		GameButton(4, spawner.winner, 3, -2, 5);

		var killers = Make("hearts", null, 0.5f, 4.3f, 10).AddComponent<hearts_killers>();
		killers.qw = Host.Prefab("lost");
		killers.qw.AddComponent<Renderer>();
		killers.h = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			killers.h[i] = Shown("heart " + (i + 1), null, 0.6f + 0.7f * i, 4.3f, 10, 0.5f);
			killers.h[i].transform.rotation = Quaternion.Euler(0, 180, 0);
			killers.h[i].AddComponent<heart>();
			killers.h[i].AddComponent<AudioSource>();
		}

		GameObject body = Make("rabbit", null, 2, 0, 10);
		body.tag = "Player";
		// Turned so that its own left, the way its bullets fly, points right at the wolves.
		body.transform.rotation = Quaternion.Euler(0, 180, 0);
		body.AddComponent<AudioSource>();
		var r = body.AddComponent<rabbit>();
		r.delta = 0.5f;
		r.wheel = Shown("wheel", body, 0, 1.5f, 0);
		r.r1 = Shown("rope", body, 0, 3, 0);
		r.r2 = Make("rope holder", body, 0, 2, 0);
		r.r2_2 = Shown("rope end", r.r2, 0, 0, 0);
		// The turn sends dulo's local x -0.8 to world +0.8, so the muzzle sits at x 2.8, on the
		// side of the spawner at x 16.
		r.dulo = Make("dulo", body, -0.8f, 0, 0);
		r.bull = Host.Prefab("carrot");
		r.bull.AddComponent<bullet>();
		r.bull.AddComponent<BoxCollider>().isTrigger = true;
		r.bull.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		r.dead_rab = Host.Prefab("dead rabbit");
		r.dead_rab.AddComponent<Delayer>();
		r.dead_rab.AddComponent<Rigidbody2D>();
		r.dead_rab.AddComponent<Renderer>();

		// The lift is a gamebuttons with no clas set and the rabbit as w1; Program finds it by the
		// name lift and points only along y at its x and z.
		var lift = Make("lift", null, 0.8f, 0, 5).AddComponent<gamebuttons>();
		lift.tag = "button";
		lift.gameObject.AddComponent<SphereCollider>().radius = 0.38f;
		lift.q1 = 4; lift.q2 = -4; lift.w1 = body;
		lift.act = Tex("act"); lift.pass = Tex("pass");
		lift.child = Shown("child", lift.gameObject, 0, 0, 0);
		GameObject dead = Make("DeadMenu", cam, 0, 0, 5);
		GameButton(2, dead, -1.5f, 0, 0).gameObject.active = false;
		GameButton(3, dead, 1.5f, 0, 0).gameObject.active = false;
	}
}
