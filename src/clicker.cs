/*
 * Fits the scene to the screen's aspect ratio and shows the level number from the scene name as
 * digit textures. Each frame it raycasts from the mouse or every touch and sends "click" (with
 * state) on release or "hit" (with the screen position) otherwise to the object hit. LateUpdate
 * makes the camera follow bot horizontally within limits set by the screen ratio and the end
 * object.
 */
using UnityEngine;
using System.Collections;

public class clicker : MonoBehaviour {

    public float prop;
    public GameObject q, w, e, f, t, t2, bot, end, fon_p, fon;
    GameObject temp;
    public Texture2D[] num;
    public int state = 1;
	// Use this for initialization
	void Start () 
    {

        // Horizontal tiling is fon_p's x scale times fon's x scale, divided by fon's y scale and
        // by 1.8.
        fon.renderer.material.SetTextureScale("_MainTex", new Vector2(fon_p.transform.localScale.x * fon.transform.localScale.x / fon.transform.localScale.y/1.8f, 1));
        // 1f forces float division; 1920x1080 gives about 1.78.
        prop = 1f * Screen.width / Screen.height;
        // With prop 1.78 the camera sits at x 8.89; q and e go to prop*10-1.5 = 16.28 and w to
        // 1.5.
        transform.position = Vector3.right * prop * 5;
        if (q != null) { q.transform.position = new Vector3(prop * 10 - 1.5f, q.transform.position.y, q.transform.position.z); }
        if (w != null) { w.transform.position = new Vector3(1.5f, w.transform.position.y, w.transform.position.z); }
        if (e != null) { e.transform.position = new Vector3(prop * 10 - 1.5f, e.transform.position.y, e.transform.position.z); }

        if (f != null && t != null)
        {
            GameObject temper = GameObject.Find("temper");
            if (temper != null)
            {
                // The first character of the scene name is parsed as a digit and given to temper
                // as its state.
                temper.GetComponent<temper>().state = int.Parse(Application.loadedLevelName[0].ToString());
            }

            // In a three-character name such as "2_5", f shows num[2] and t num[5]. In a
            // four-character name such as "2_13", f shows num[2], t the units digit num[3] and t2
            // the tens digit num[1].
            if (Application.loadedLevelName.Length == 3)
            {
                f.renderer.material.mainTexture = num[int.Parse(Application.loadedLevelName[0].ToString())];
                t.renderer.material.mainTexture = num[int.Parse(Application.loadedLevelName[2].ToString())];
            }
            else if (Application.loadedLevelName.Length == 4)
            {
                f.renderer.material.mainTexture = num[int.Parse(Application.loadedLevelName[0].ToString())];
                t.renderer.material.mainTexture = num[int.Parse(Application.loadedLevelName[3].ToString())];
                if (t2 != null)
                {
                    t2.renderer.material.mainTexture = num[int.Parse(Application.loadedLevelName[2].ToString())];
                }

            }

            
           
            
        }
	}

    public IEnumerator replay()
    {
        yield return new WaitForSeconds(2);
        // Reloads the current scene after a two-second delay.
        Application.LoadLevelAsync(Application.loadedLevel);
    }
	// Update is called once per frame
	void Update () 
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // Each touch is cast separately, so several objects can get messages in one frame.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        temp = hit.collider.gameObject;
                        if (Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            hit.collider.gameObject.SendMessage("click",state, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            hit.collider.gameObject.SendMessage("hit", new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y), SendMessageOptions.DontRequireReceiver);
                      
                        }
                    }
                }
            }
        }
        else
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                temp = hit.collider.gameObject;
                // "hit" is sent every frame the cursor is over a collider, even with no button
                // held; "click" only on left-button release.
                if (Input.GetMouseButtonUp(0))
                {
                    hit.collider.gameObject.SendMessage("click",state, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.gameObject.SendMessage("hit", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);

                }
            }
        }


        
	}


    void LateUpdate()
    {
        if (bot != null)
        {
            Vector3 pos = new Vector3(bot.transform.position.x, transform.position.y, transform.position.z);
            // Caps x at -prop*5. With prop 1.5 the cap is -7.5; with end at -50 the lower limit is
            // -50+1.4+7.5 = -41.1. The lower check runs second, so it wins if the limits cross.
            if (pos.x > -prop * 5)
            {
                pos.x = -prop * 5;
            }

            if (pos.x < end.transform.position.x+0.9f + 0.5f + prop * 5)
            {
                pos.x = end.transform.position.x+0.9f+0.5f + prop * 5;
            }
            transform.position = pos;
        }
    }

}
