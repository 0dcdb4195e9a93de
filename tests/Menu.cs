using System.Linq;
using UnityEngine;
using Xunit;

public class Menu : Game {
	[Fact]
	public void ControlMakesTwentyLevelButtonsInFourRowsOfFive() {
		Load(0);
		Transform parent = Camera.main.GetComponent<Control>().parent.transform;
		Transform[] buttons = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
		Assert.Equal(20, buttons.Length);
		Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), buttons.Select(b => b.name).OrderBy(int.Parse));
		Assert.Equal(new[] { -2f, -1, 0, 1, 2 }, buttons.Select(b => (float)System.Math.Round(b.transform.position.x, 3)).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -3f, -1, 1, 3 }, buttons.Select(b => (float)System.Math.Round(b.transform.position.y, 3)).Distinct().OrderBy(y => y));
	}
}
