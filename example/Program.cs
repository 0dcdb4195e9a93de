// Starts the game on the engine stand-in and plays its main path by input alone: the menu, level
// 1 (robot), level 2 (wolves) to the win screen, and back to the menu.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each step acts only through Player's pointer and button calls and Host frames, then reads the
/// outcome back by looking objects up by the names Scenes gives them.
/// </summary>
public static class Program {
	static string Shown(string name) { return GameObject.Find(name) != null ? "shown" : "hidden"; }

	public static void Main() {
		// Scenes must be registered first: LoadLevel checks the index against the registered
		// count, and with none registered it only prints an error.
		Scenes.Register();
		Application.LoadLevel(0);
		// The load takes effect only at the end of the first frame, so the menu's Start and first
		// Update come in the second.
		Player.Frames(2);
		Console.WriteLine("menu: main menu {0}, world screen {1}, level screen {2}", Shown("menu"), Shown("q1"), Shown("q2"));
		Player.Tap(GameObject.Find("button 1"));
		Console.WriteLine("tap Play: main menu {0}, world screen {1}, menucamera state {2}", Shown("menu"), Shown("q1"), Camera.main.GetComponent<menucamera>().state);
		Player.Tap(GameObject.Find("world 1"));
		Console.WriteLine("tap world 1: level screen {0}, level buttons {1}", Shown("q2"), LevelStatuses());
		Console.WriteLine("tap level 1:");
		Player.Tap(GameObject.Find("1"));
		Console.WriteLine("loading bar drawn: {0}", string.Join(", ", GUI.drawn.Select(d => string.Format("{0} {1:F0} px wide", d.Value.name, d.Key.width))));

		Console.WriteLine("robot: holding button 7 (roll right)");
		Player.PointAt(GameObject.Find("game button 7"));
		// Ends when level 1 hands over to another scene, or after 2999 frames, about 60 s of game
		// time at 0.02 s a frame; positions are printed once a second.
		for (int frame = 1; Application.loadedLevel == 1 && frame < 3000; frame++) {
			GameObject robot = GameObject.Find("robot");
			if (frame % 50 == 0 && robot != null) Console.WriteLine("robot at x {0:F1}, camera at x {1:F1}", robot.transform.position.x, Camera.main.transform.position.x);
			Player.Frames(1);
		}

		Console.WriteLine("wolves: moving the lift to the balloons and shooting (right button)");
		// Held for the whole loop; SetMouseButton marks it as just pressed only for the first
		// frame.
		Input.SetMouseButton(1, true);
		float y = 0;
		for (int frame = 1; UnityEngine.Object.FindObjectOfType<Win_menu>() == null && frame < 5000; frame++) {
			GameObject lift = GameObject.Find("lift");
			// The lowest wolf whose first balloon is active and which is not carried by the
			// camera, or null when there is none.
			wolf_animator target = UnityEngine.Object.FindObjectsOfType(typeof(wolf_animator)).Cast<wolf_animator>()
				.Where(w => w.q1.activeInHierarchy && w.transform.parent != Camera.main.transform)
				.OrderBy(w => w.q1.transform.position.y).FirstOrDefault();
			if (lift != null && target != null) {
				float aim = target.q1.transform.position.y + 0.3f;
				// y steps toward a point 0.3 above that balloon by at most 0.25 a frame: from y 0
				// with the balloon at 1.0, aim is 1.3 and y becomes 0.25.
				y += Math.Max(-0.25f, Math.Min(0.25f, aim - y));
				Input.mousePosition = Player.OnScreen(new Vector3(lift.transform.position.x, y, lift.transform.position.z));
			}
			if (frame % 50 == 0) Console.WriteLine("lift at y {0:F1}, wolves on screen {1}", lift != null ? lift.transform.position.y : y, UnityEngine.Object.FindObjectsOfType(typeof(wolf_animator)).Length);
			Player.Frames(1);
		}
		Input.SetMouseButton(1, false);
		// 200 frames give 4 s of game time before the win screen is read.
		Player.Frames(200);
		Console.WriteLine("win: {0} stars shown, hearts left {1}", new[] { "star 1", "star 2", "star 3" }.Count(s => GameObject.Find(s) != null), UnityEngine.Object.FindObjectOfType<hearts_killers>().lives);
		Console.WriteLine("tap menu on the win screen");
		Player.Tap(GameObject.Find("game button 3"));
		Player.Frames(2);

		Console.WriteLine("menu: level screen {0} for world {1}, world screen {2}", Shown("q2"), GameObject.Find("temper").GetComponent<temper>().state, Shown("q1"));
		Console.WriteLine("level screen statuses for world 1: {0}", LevelStatuses());
		Console.WriteLine("saved progress: \"0\" = {0}, \"1\" = {1}, \"2\" = {2}", PlayerPrefs.GetInt("0"), PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("2"));
	}

	static string LevelStatuses() {
		// Throws if any of the 20 level buttons, named "1" to "20", cannot be found, so it is only
		// called while the level screen is shown.
		return string.Join(" ", Enumerable.Range(1, 20).Select(n => GameObject.Find(n.ToString()).GetComponent<button_loader>().cheese_ind));
	}
}
