/*
 * Turns touch input (on Android, first finger only) or mouse input into hit, gone and click
 * messages for the collider under the pointer. Each frame it tracks press start (first), hold or
 * release (enter), release (exit), the start x (x1) and the current x (x2). State 1 is tap mode;
 * any other nonzero state is swipe mode, which also drags container and sends it move or back.
 * State 0 turns input off. Start places corner objects from the screen aspect ratio and counts
 * launches in PlayerPrefs.
 */
using UnityEngine;

public class menucamera : MonoBehaviour {
	public float prop;
	public float width1;
	public float width2;
	public float x1;
	public float x2;
	public GameObject q; //down left
	public GameObject q1; //down left
	public GameObject q2; //down left
	public GameObject w;
	public GameObject e;
	public GameObject f;
	public GameObject t;
	public GameObject container;
	public int state = 1;
	private GameObject pressed = null;
	
	void  Start (){
		// prop is the aspect ratio; at 16:9 it is about 1.78, so q goes to x = -8.89 + 2 = -6.89.
		prop = Screen.width/(Screen.height*1f);
		if (q != null)
			q.transform.position = new Vector3(-prop*5+2, -4 , -5);
		if (q1 != null)
		q1.transform.position = new Vector3(-prop*5+1, -4, -5);
		if (q2 != null)
		q2.transform.position = new Vector3(-prop*5+1, -4  , -5);
		if (w != null)
			w.transform.position = new Vector3(-prop*5+3, -2.5f, -5);
		if (f != null)
			f.transform.position = new Vector3(prop*5 -2.5f, 3.5f , -5);
		if (t != null)
			t.transform.position = new Vector3(prop*5 - 2.5f, -4 , -5);
		// width2, a tenth of the screen width in pixels, is the swipe threshold. width1 turns a
		// drag across the whole screen width into container movement in world units.
		width2 = Screen.width/10f;
		width1 = prop*10f;
		// The counter goes 1 through 6 on later launches, then resets, so e appears once every 7
		// launches unless "voted" is 1.
		if (PlayerPrefs.GetInt("count") > 5){
			PlayerPrefs.SetInt("count", 0);
			if (PlayerPrefs.GetInt("voted") != 1){
				e.SetActiveRecursively(true);
			}
		} else {
			PlayerPrefs.SetInt("count", PlayerPrefs.GetInt("count") + 1);
		}
		
	}
	
	void OnGUI(){
	
	}
	
	void  Update (){
			bool enter = false;
			bool exit = false;
			bool first = false;
			if (state != 0){
			if (Application.platform == RuntimePlatform.Android){
				if (Input.touchCount > 0){
					enter = true;
					Touch touch = Input.GetTouch(0);
					x2 = touch.position.x;
					if (touch.phase == TouchPhase.Began){
					first = true;
					x1 = touch.position.x;
				}
					if (touch.phase == TouchPhase.Ended){
						exit = true;
				}
					// A cancelled touch sends gone to the pressed object and clears it so no click
					// follows.
					if (touch.phase == TouchPhase.Canceled && pressed != null){
						pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
						pressed = null;
					}
				}
			}else{
			if (Input.GetMouseButton(0)){
				x2 = Input.mousePosition.x;
				enter = true;
				// A right-button press while the left button is held cancels the current press.
				if (Input.GetMouseButtonDown(1) && pressed != null){
						pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
						pressed = null;
					}

			}
			if (Input.GetMouseButtonDown(0)){
				first = true;
				x1 = Input.mousePosition.x;
			}
			// enter is also set on release so the release frame runs the hit and click logic
			// below.
			if (Input.GetMouseButtonUp(0)){
				exit = true;
				enter = true;
				}
			}
			if (enter){
				if (state == 1){
					Ray ray = camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					// Tap mode: a press on a collider records it as pressed and sends hit. A
					// release over that same object sends click. Moving onto another object or off
					// all colliders sends gone and clears pressed. Rays reach 100 units.
					if (	Physics.Raycast ( ray,	out hit, 100 ) ){
						if (first){
								pressed = 	hit.collider.gameObject;
								hit.collider.gameObject.SendMessage("hit", state, SendMessageOptions.DontRequireReceiver);
						}
						if (pressed == hit.collider.gameObject){
							if (exit){
								hit.collider.gameObject.SendMessage("click", state, SendMessageOptions.DontRequireReceiver);
								pressed = null;
							}
						}else if (pressed != null){
							pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
							pressed = null;
						}
						
					} else {
						if (pressed != null){
							pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
							pressed = null;
						}
						if (first)
							pressed = null;
					}
				}else{
					if (x1 >0){
					// Container follows the drag: dragging half the screen width at 16:9 moves it
					// (0.5)*17.78 = about 8.9 units.
					container.transform.position = new Vector3((x2-x1)/Screen.width*width1, 0,0);
					Ray ray = camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					if (	Physics.Raycast ( ray,	out hit, 100 ) ){
						// Once the drag passes width2 the press is dropped with gone, so that
						// release cannot click.
						if (Mathf.Abs(x1-x2) > width2 && pressed != null){
								pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
								pressed = null;
							}
						if (first){
							pressed = 	hit.collider.gameObject;
							hit.collider.gameObject.SendMessage("hit", state, SendMessageOptions.DontRequireReceiver);
						}
						if (pressed == hit.collider.gameObject){
							if (exit){
								// A release within the threshold counts as a tap: it clicks, then
								// sends back(-1). A longer drag sends move -1 when dragged right
								// and 1 when dragged left.
								if (Mathf.Abs(x1-x2) <= width2){
									hit.collider.gameObject.SendMessage("click", state,SendMessageOptions.DontRequireReceiver);
									container.SendMessage("back", -1, SendMessageOptions.DontRequireReceiver);
									pressed = null;
								} else {
									pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
									if (x2 > x1){
										container.SendMessage("move", -1, SendMessageOptions.DontRequireReceiver);
									} else {
										container.SendMessage("move", 1, SendMessageOptions.DontRequireReceiver);
									}
									pressed = null;
								}
							}
						}else {
							if (pressed != null){
								pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
								pressed = null;
							}
							// A long drag still pages the container when it ends over another
							// collider, but a release over no collider sends no move.
							if (exit){
								if (Mathf.Abs(x1-x2) > width2){
									if (x2 > x1){
										container.SendMessage("move", -1, SendMessageOptions.DontRequireReceiver);
									} else {
										container.SendMessage("move", 1, SendMessageOptions.DontRequireReceiver);
									}
								}
							}
						}
						
					}  else {
						if (pressed != null){
							pressed.SendMessage("gone", state, SendMessageOptions.DontRequireReceiver);
							pressed = null;
						}
						if (first)
							pressed = null;
					}
					
					}
				}
			
			}
			
		}
	}
}
