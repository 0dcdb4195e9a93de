using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine with the example's scenes registered.</summary>
public abstract class Game {
	protected Game() {
		Host.Reset();
		Scenes.Register();
	}

	protected static void Load(int level) {
		Application.LoadLevel(level);
		Player.Frames(2);
	}

	/// <summary>Runs the frames of that much game time, 0.02 s each.</summary>
	protected static void Seconds(float seconds) { Player.Frames((int)Math.Round(seconds / 0.02f)); }

	protected static string Shows(GameObject go) { return go.renderer.material.mainTexture.name; }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

public class Start : Game {
	[Fact]
	public void MainPathSavesProgressFromInput() {
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Program.Main();
		} finally {
			Console.SetOut(console);
		}
		string text = output.ToString();
		Assert.Contains("scene 1 \"1_1\" loaded", text);
		Assert.Contains("scene 2 \"1_2\" loaded", text);
		Assert.Contains("win: 3 stars shown", text);
		Assert.Contains("level screen statuses for world 1: 2 4 1 0", text);
		Assert.Contains("saved progress: \"0\" = 2, \"1\" = 4, \"2\" = 1", text);
	}
}
