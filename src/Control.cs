/*
 * Builds the level-select menu. It reads each level's saved value from PlayerPrefs into lvlstat
 * and adds up each world's extra points in koll. It then works out how many worlds are open, greys
 * out world entries and lays out one grid of level buttons for a single world. An object named
 * "temper" is found, or created from par2 if missing. When its state is not -1, the menu goes
 * straight to that world: it switches q1/q2, puts menucamera into state 1, gives each
 * button_loader its level value and, once the frame ends, slides w1/w2 to that world.
 */
using UnityEngine;
using System.Collections;

public class Control : MonoBehaviour {
	public int[] lvlstat;
	public int[] koll;
	public int kol_urovnei_vsego = 100;
	public int kol_mirov = 5;
	public Texture2D[] tex_grey;
	public GameObject[] worlds ;
	public Texture2D[] numbers;
	public int dostupen_mir = 1;
	private temper other;
	public int ryadov = 4;
	public GameObject but;
	public float L = 4;
	public float y2 = 3;
	public GameObject quad;
	public GameObject parent;
	public GameObject obshstars;
	public GameObject par1;
	public GameObject par2;
	public GameObject q1;
	public GameObject q2;
	public GameObject w1;
	public GameObject w2;

	void  Start (){
		GameObject dgo = GameObject.Find("temper");
		if (dgo == null){
			dgo = Instantiate(par2, Vector3.zero, Quaternion.identity) as GameObject;
			dgo.name = "temper";
		}

		other = dgo.GetComponent("temper") as temper;
		// shag is the number of levels per world; with the defaults 100/5 it is 20, so level i
		// belongs to world index i/shag (level 47 goes to index 2).
		int shag = kol_urovnei_vsego/kol_mirov;
		koll = new int[kol_mirov];
		lvlstat = new int[kol_urovnei_vsego];
		for (int i=0; i<kol_urovnei_vsego;i++){
			if (PlayerPrefs.HasKey(string.Format("{0}",i))){
				lvlstat[i] = PlayerPrefs.GetInt(string.Format("{0}",i));
				// Only values above 1 add to the world total, and they add value minus 1, so a
				// saved 3 adds 2.
				if (lvlstat[i] > 1){
					koll[i/shag] += (lvlstat[i]-1);
				}
			}else{
				lvlstat[i] = 0;
			}
		}
		// The first level is raised to at least 1 so its button is never locked (button_loader
		// locks on 0).
		if (lvlstat[0] == 0)
			lvlstat[0] = 1;
		// Scans world start levels from the last world down; with the defaults, i=1 checks level
		// 80, the first level of world 5, and a nonzero value there makes dostupen_mir 5. If no
		// world's first level has a value, the field keeps its value.
		for (int i=1;i<kol_mirov; i++){
			if (lvlstat[kol_urovnei_vsego/kol_mirov*(kol_mirov-i)] != 0){
				dostupen_mir = kol_mirov - i + 1;
				break;
			}
		}
		if (dostupen_mir < 1)
			dostupen_mir = 1;
	
		for (int i=dostupen_mir; i<kol_mirov;i++){
			worlds[i-1].renderer.material.mainTexture = tex_grey[i-1];
			worlds[i-1].GetComponent<world_loader>().active = false;
		}

		for (int i=0; i<shag; i++){
			// Buttons sit in rows of shag/ryadov columns spread over width L, each row 2 units
			// below the one above. With 20 levels, 4 rows and L=4, i=7 is column 2, row 1: x = -2
			// + 2*4/4 = 0 and y = y2 - 2.
			GameObject go1 = Instantiate(but, new Vector3(-L/2 + i%(shag/ryadov)*L/(shag/ryadov - 1), y2 - (i/(shag/ryadov))*2, 0), Quaternion.Euler(90,180,0)) as GameObject;
			// The number quad sits 0.1 higher and at z -1, in front of its button, and uses
			// numbers[i], so numbers needs at least shag textures.
			GameObject quad1 = Instantiate(quad, new Vector3(-L/2 + i%(shag/ryadov)*L/(shag/ryadov - 1), y2 + 0.1f - (i/(shag/ryadov))*2, -1), Quaternion.identity) as GameObject;
			quad1.renderer.material.mainTexture = numbers[i];
			// The button gets its 1-based place within the world and the number of levels per
			// world; button_loader joins these with world to get the global level.
			go1.SendMessage("setClas", i+1);
			go1.SendMessage("setClas2", kol_urovnei_vsego/kol_mirov);
			go1.name = (i+1).ToString();
			quad1.transform.parent = go1.transform;
			go1.transform.parent = parent.transform;
		}
		int kol = 0;
		for (int i=0; i<koll.Length;i++){
			kol += koll[i];
		}

		if (other.state != -1){
			q1.SetActiveRecursively(false);
			q2.SetActiveRecursively(true);
			int kollvl = Camera.main.GetComponent<Control>().kol_urovnei_vsego;
			int kolmira = Camera.main.GetComponent<Control>().kol_mirov;
			Camera.main.GetComponent<menucamera>().state = 1;
			button_loader[] all = FindObjectsOfType(typeof(button_loader)) as button_loader[];
			foreach (button_loader btload in all){
				// Looks up the level's saved value: world 2, button 3 with the defaults reads
				// lvlstat[20*1 + 3 - 1] = lvlstat[22].
				btload.SendMessage("setchesee", Camera.main.GetComponent<Control>().lvlstat[kollvl/kolmira*(other.state-1) + btload.clas - 1]);
				btload.world = other.state;
			}
			StartCoroutine(WaitAndPrint());
		}

	}
	
	/// <summary>
	/// After the end of the frame, sets the slider offset to shag*(state-1) and moves w2 the
	/// opposite way: world 3 with a slider step of 10 gives offset 20 and w2 at x -20.
	/// </summary>
	IEnumerator WaitAndPrint() {
		yield return new WaitForEndOfFrame(); 
		if (other.state != -1){
			w1.GetComponent<menuslider>().offset = w1.GetComponent<menuslider>().shag * (other.state - 1);
			w2.transform.localPosition = new Vector3(-w1.GetComponent<menuslider>().shag  * (other.state - 1), 0, 0);
		}
	}	

	void  Update (){
		
	}
}
