/*
 * Loading screen. A go(i) message starts an async load of scene i and shows load1. While loading,
 * a progress bar is drawn, filled to async progress p.
 */
using UnityEngine;
using System.Collections;

public class load : MonoBehaviour {
	public Texture2D backgroundBar;
	public Texture2D lineBar;
	public float p = 0;
	public GameObject load1;
	private bool isload = false;

	void  Start (){
	}
	
	IEnumerator Load (int i){
		isload = true;
		load1.active = true;
		AsyncOperation async = Application.LoadLevelAsync(i);
		// Yields once per frame until loading is done, copying progress into p for OnGUI.
		while (!async.isDone) {
			p = async.progress;
			yield return true;
		}
	}
	
	void go(int i){
		StartCoroutine(Load(i));
	}

	void OnGUI(){
		if (isload){
			// Every size comes from Screen.height, so at 1080 px high the bar is 54 px from the
			// left, 950 px down and 648 by 108 px. The fill is 648*p wide.
			GUI.DrawTexture (new Rect (Screen.height*0.05f, Screen.height*0.88f, Screen.height*0.6f, Screen.height*0.1f), backgroundBar, ScaleMode.StretchToFill, true, 1f);
			GUI.DrawTexture (new Rect (Screen.height*0.05f, Screen.height*0.88f, Screen.height*0.6f*p, Screen.height*0.1f), lineBar, ScaleMode.StretchToFill, true, 1f);
		}
	}
}
