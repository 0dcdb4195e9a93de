using UnityEngine;

public class world_loader : MonoBehaviour {
	public int world = 1;
	// Control sets this to false for a world that is still locked.
	public bool active = true;

	/// <summary>
	/// A click on an open world shows its level screen, each button set from its level's saved
	/// status; world 2 button 3 reads status index 20 * 1 + 3 - 1 = 22.
	/// </summary>
	void click(int state){
		if (state != 0 && active){
			Control control = Camera.main.GetComponent<Control>();
			control.q1.SetActiveRecursively(false);
			control.q2.SetActiveRecursively(true);
			Camera.main.GetComponent<menucamera>().state = 1;
			int shag = control.kol_urovnei_vsego/control.kol_mirov;
			foreach (button_loader btload in FindObjectsOfType(typeof(button_loader)) as button_loader[]){
				btload.SendMessage("setchesee", control.lvlstat[shag*(world-1) + btload.clas - 1]);
				btload.world = world;
			}
		}
	}
}
