/*
 * Menu button driven by menucamera's hit, gone and click messages. hit shows the active texture on
 * child, gone shows the passive one, and click first goes back to passive and then does the action
 * chosen by clas. The actions open and close panels through tag, tag0, tag1 and tag2 and switch
 * menucamera.state, quit, open store pages, toggle global sound, load scene 0 or 1, or spawn tag1
 * at the camera. clas 4 is the sound toggle, which uses the act1/pass1 pair while
 * AudioListener.volume is 0.
 */
using UnityEngine;

public class button : MonoBehaviour {
	public Texture2D act;
	public Texture2D pass;
	public Texture2D act1;
	public Texture2D pass1;
	public int clas = 1;
	public int lvl = 1;
	public GameObject child; 
	public GameObject tag;
	public GameObject tag1;
	public GameObject tag2;
	public GameObject tag0;
	private float p = 0;
	private bool isload = false;

	/// <summary>
	/// Gives the sound button a first look that matches the current volume.
	/// </summary>
	void  Start (){
		if (clas == 4){
			if (AudioListener.volume == 0){
				child.renderer.material.mainTexture = pass1; 
			}else{
				child.renderer.material.mainTexture = pass; 
			}
		}	
	}

	void Update () {
	}

	/// <summary>
	/// state is menucamera's current state sent along with the message; 0 is ignored.
	/// </summary>
	void click(int state){
		if (state != 0){
			gone(1);
			switch (clas){
				case 1: 
					tag1.SetActiveRecursively(true);
					tag0.SetActiveRecursively(true);
					// State 2 puts menucamera into swipe mode for the panel just shown.
					Camera.main.GetComponent<menucamera>().state = 2;
					tag.SetActiveRecursively(false);
					break;
				case 2:
					Application.Quit();
					break;
				case 3:
					Application.OpenURL("http://play.google.com/store/apps/developer?id=Example+Studio+games");
					break;
				case 4 :
					// Any nonzero volume counts as on and is set to 0; otherwise volume becomes 1.
					if (AudioListener.volume == 0){
						child.renderer.material.mainTexture = pass; 
						AudioListener.volume = 1;
					}else{
						child.renderer.material.mainTexture = pass1; 
						AudioListener.volume = 0;
					}
					break;
				case 5 :
					Destroy(tag);
					break;
				case 6 :
					PlayerPrefs.SetInt("voted", 1);
					Application.OpenURL("https://play.google.com/store/apps/details?id=examplestudiogames.AI");
					Destroy(tag);
					break;
				case 7 :
					// If the "played" count is a multiple of 20 (GetInt returns 0 for a missing
					// key, so that counts too) and the player has not voted, shows the tag panel
					// instead of loading the scene. It also sets lvl to 0 on tag1 and tag2.
					if (PlayerPrefs.GetInt("played")%20 == 0 && PlayerPrefs.GetInt("voted") != 1){
						tag.SetActiveRecursively(true);
						tag1.GetComponent<button>().lvl = 0;
						tag2.GetComponent<button>().lvl = 0;
						Destroy(tag0);
					} else {
						Application.LoadLevel(0);
					}
					break;
				case 8 :
					if (PlayerPrefs.GetInt("played")%20 == 0 && PlayerPrefs.GetInt("voted") != 1){
						tag.SetActiveRecursively(true);
						Destroy(tag0);
					} else {
						Application.LoadLevel(1);
					}
					break;
				case 9 :
					// Spawns a new copy of tag1 at the camera position, then hides this button's
					// panel.
					Instantiate(tag1, Camera.main.transform.position, Quaternion.identity);
					tag.SetActiveRecursively(false);
					break;
				case 10 :
					// Restores normal time speed before scene 0 loads.
					Time.timeScale = 1;
					Application.LoadLevel(0);
					break;
				case 11 :
					tag1.SetActiveRecursively(true);
					tag0.SetActiveRecursively(false);
					Camera.main.GetComponent<menucamera>().state = 1;
					tag.SetActiveRecursively(false);
					break;
				case 12 :
					tag0.SetActiveRecursively(true);
					Camera.main.GetComponent<menucamera>().state = 2;
					tag.SetActiveRecursively(true);
					tag1.SetActiveRecursively(false);
					break;
				// Any other clas value only tints the object yellow.
				default:
					gameObject.renderer.material.color = Color.yellow;
					break;
			}
		}
	}

	void hit(int state){
		if (state != 0){
			if (clas == 4){
				if (AudioListener.volume == 0){
					child.renderer.material.mainTexture = act1; 
				}else{
					child.renderer.material.mainTexture = act; 
				}
			} else
			child.renderer.material.mainTexture = act; 

		}
	}

	void gone(int state){
		if (state != 0){
			if (clas == 4){
				if (AudioListener.volume == 0){
					child.renderer.material.mainTexture = pass1; 
				}else{
					child.renderer.material.mainTexture = pass; 
				}
			} else
			child.renderer.material.mainTexture = pass;
		}
	}
}
