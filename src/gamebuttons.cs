/*
 * Runs on-screen buttons whose behaviour is chosen by the integer clas. hit is expected every
 * frame the button is touched: it sets hited and, for the slider and the robot-control cases,
 * writes a position or an X/Y value. click performs one-off actions such as reloading, changing
 * scene or pausing. LateUpdate turns hited into a highlight by swapping the child's texture, then
 * clears it, so the highlight lasts only while hit keeps arriving.
 */
using UnityEngine;

public class gamebuttons : MonoBehaviour {
    /// <summary>
    /// Values -1 and 7 to 10 are also handled: -1 destroys the button on hit, 7 and 8 set the
    /// robot's X to 6 and −6, and 9 and 10 set its Y to 3 and −3.
    /// </summary>
    public int clas;
    public float q1;
    public float q2;
    public GameObject w1;
    public GameObject child;
    public Texture2D act;
    public Texture2D pass;

    private bool hited;
    private bool highlighted;
    // 0 - up, down
    // 1 - start
    // 2 - replay
    // 3 - menu
    // 4 - next
    // 5 - menubutton
    // 6 - returnmenu

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        switch(clas)
        {
            case 0:
                // A clas 0 slider drags w1 vertically to follow its own y.
                w1.transform.position = new Vector3(w1.transform.position.x , transform.position.y, w1.transform.position.z);
                break;
            default:
                break;
        }
    }

    void LateUpdate() {
        if (pass != null) {
            if (hited && !highlighted) {
                if (clas == 0) {
                    // While held, the slider's collider grows to radius 2.2, and it returns to
                    // 0.38 on release.
                    gameObject.GetComponent<SphereCollider>().radius = 2.2f;
                }
                // While paused, the slider and start buttons (clas 0 and 1) do not show the active
                // texture.
                if (Time.timeScale == 0 && clas <= 1) {
                    // Nothing
                }
                else {
                    child.renderer.material.mainTexture = act;
                }
                highlighted = true;
            }
            if (!hited && highlighted) {
                if (clas == 0) {
                    gameObject.GetComponent<SphereCollider>().radius = 0.38f;
                }
                child.renderer.material.mainTexture = pass;
                highlighted = false;
            }
            hited = false;
        }
    }
    void hit (Vector2 xy) {
        hited = true;
        switch(clas)
        {
            case -1:
                Destroy(gameObject);
                break;
            case 0:
                if (Time.timeScale != 0) {
                    // Maps screen y to world y around the centre. y = 810 on a 1080-pixel screen
                    // gives (0.75 − 0.5) × 10 = 2.5, accepted only if it is strictly between q2
                    // and q1.
                    float q =((xy.y / Screen.height) - 0.5f) * 10;
                    if (q < q1 && q > q2) {
                        transform.position = new Vector3(transform.position.x, q, transform.position.z);
                    }
                }
                break;
            case 7:
                if (Time.timeScale != 0 && w1 != null) {
                    w1.GetComponent<Robot>().X = 6f;
                }
                break;
            case 8:
                if (Time.timeScale != 0 && w1 != null) {
                    w1.GetComponent<Robot>().X = -6f;
                }
                break;
            case 9:
                if (Time.timeScale != 0 && w1 != null) {
                    w1.GetComponent<Robot>().Y = 3f;
                }
                break;
            case 10:
                if (Time.timeScale != 0 && w1 != null) {
                    w1.GetComponent<Robot>().Y = -3f;
                }
                break;
            default:
                break;
        }
    }

    void click (int state) {
        switch(clas)
        {
            case -1:
                break;
            case 0:
                break;
            case 1:
                break;
            case 2:
                Time.timeScale = 1;
                Application.LoadLevelAsync(Application.loadedLevel);
                break;
            case 3:
                Time.timeScale = 1;
                Application.LoadLevelAsync(0);
                break;
            case 4:
                Time.timeScale = 1;
                // After the last scene, next wraps to scene 0.
                if (Application.levelCount != Application.loadedLevel + 1) {
                    Application.LoadLevelAsync(Application.loadedLevel + 1);
                }
                else {
                    Application.LoadLevelAsync(0);
                }
                break;
            case 5:
                Time.timeScale = 0;
                w1.SetActiveRecursively(true);
                break;
            case 6:
                Time.timeScale = 1;
                w1.SetActiveRecursively(false);
                break;
            default:
                break;
        }
    }
}
