/*
 * Level button in the level grid. Control sets clas, step and world, and setchesee sets its look
 * from the saved level value. On click it sends the camera go with the global level clas +
 * step*(world-1), so world 2, button 5, step 20 gives 25, then hides the object named "allscene".
 */
using UnityEngine;

public class button_loader : MonoBehaviour {
	public Texture2D act;
	public Texture2D pass;
	public Texture2D none;
	public int clas = 1;
	public int step;
	public int world = 1;
	public GameObject child;
	public GameObject compl;
	public int cheese_ind;
	private bool isload = false;
	public bool can_click = true;

	void  Start (){
	}
	
	/// <summary>
	/// A value of 0 locks the button with the none texture and stops clicks, and 2 also shows the
	/// compl marker. Any other value gives a plain clickable button.
	/// </summary>
	void setchesee(int chesee){
		can_click = true;
		child.renderer.material.mainTexture = pass;
		cheese_ind = chesee;
		compl.active = false;	
		if (cheese_ind == 0){
			can_click = false;
			child.renderer.material.mainTexture = none;
		}
		if (cheese_ind == 2){
			compl.active = true;	
		}
	}


	void Update () {
	}
	
	void click(int state){
		// can_click guards click, hit and gone, so a locked button neither responds nor changes
		// texture.
		if (state != 0 && can_click){
			gone(1);
			Camera.main.SendMessage("go", clas+step*(world-1));
			GameObject.Find("allscene").SetActiveRecursively(false);
		}
	}
	
	void hit(int state){
		if (state != 0 && can_click){
			child.renderer.material.mainTexture = act;
		}
	}
	
	void gone(int state){
		if (state != 0 && can_click){
			child.renderer.material.mainTexture = pass;
		}
	}
	
	private void setClas(int number) {
		clas = number ;
	}
	
	private void setClas2(int per_world) {
		step = per_world ;
	}
}
