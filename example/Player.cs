// The host's input: points, presses and releases as a player would, and runs the frames.
using System;
using UnityEngine;

public static class Player {
	/// <summary>Runs frames, printing each scene that loads.</summary>
	public static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame();
			if (Time.timeSinceLevelLoad == 0) Console.WriteLine("scene {0} \"{1}\" loaded", Application.loadedLevel, Application.loadedLevelName);
		}
	}

	/// <summary>Where the main camera shows a point, in pixels.</summary>
	public static Vector3 OnScreen(Vector3 point) {
		Camera cam = Camera.main;
		float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
		Vector3 d = point - cam.transform.position;
		return new Vector3((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, 0);
	}

	public static void PointAt(GameObject target) { Input.mousePosition = OnScreen(target.transform.position); }

	public static void Press() { Input.SetMouseButton(0, true); Frames(1); }

	public static void Release() { Input.SetMouseButton(0, false); Frames(1); }

	public static void Tap(GameObject target) {
		PointAt(target);
		Press();
		Release();
	}
}
