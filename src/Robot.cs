/*
 * Drives a stretchable robot from FixedUpdate, starting half a second after Start. Each physics
 * step it checks whether the robot has passed the end marker, and if so it records progress in
 * PlayerPrefs and loads the next scene. It then reads blocking flags from the check_trigger
 * sensors and takes X and Y from the keyboard axes or as set by gamebuttons. With those it spins
 * the wheels, stretches the arms and legs, and pushes the rigidbody at a clamped horizontal speed.
 * X and Y are cleared after each step, so a value acts for one step only. die swaps the robot for
 * a wreck prefab and sends replay to the camera's clicker.
 */
using UnityEngine;

public class Robot : MonoBehaviour {
    /// <summary>
    /// Scales both the push and the speed limit; with k = 1 the horizontal velocity is clamped to
    /// ±5.
    /// </summary>
    public int k = 1;
    public GameObject Up;
    public GameObject Down;
    public GameObject W_u_r;
    public GameObject W_u_l;
    public GameObject W_d_r;
    public GameObject W_d_l;
    public GameObject arms;
    public GameObject legs;
    public GameObject [] wheels;
    /// <summary>
    /// Blocking flags copied each step from the matching check_trigger sensors; c1 and c2 also
    /// become true when either of their _1/_2 sensors is set.
    /// </summary>
    public bool c1;
    public bool c1_1;
    public bool c1_2;
    public bool c2;
    public bool c2_1;
    public bool c2_2;
    public bool u1;
    public bool u2;
    public bool u0;
    public bool d0;
    public GameObject C1;
    public GameObject C1_1;
    public GameObject C1_2;
    public GameObject C2;
    public GameObject C2_1;
    public GameObject C2_2;
    public GameObject U1;
    public GameObject U2;
    public GameObject U0;
    public GameObject D0;
    public GameObject end;
    public float Y;
    public float X;
    /// <summary>
    /// Guards die and FixedUpdate so the teardown runs once and the robot stops reacting
    /// afterwards.
    /// </summary>
    private bool dead;
    public GameObject deady;
    public GameObject [] destr;
    private float startTime;

    void Start() {
        startTime = Time.time;
    }
    
    void die() {
        if (!dead) {
            transform.parent = null;
            transform.DetachChildren();
            // Each part in destr needs a child of the same name in the deady prefab, which
            // receives that part's position and rotation so the wreck starts in the robot's last
            // pose.
            GameObject deadik = Instantiate(deady, transform.position, transform.rotation) as GameObject;
            dead = true;
            foreach (GameObject j in destr) {
                if (transform.parent != null) {
                    j.transform.parent.DetachChildren();
                }
                deadik.transform.FindChild(j.name).position = j.transform.position;
                deadik.transform.FindChild(j.name).rotation = j.transform.rotation;
            }
            Camera.main.GetComponent<clicker>().bot = null;
            Camera.main.GetComponent<clicker>().SendMessage("replay");
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject j in gos) {
                Destroy(j);
            }
            Destroy(gameObject);
        }
    }
    
    void FixedUpdate() {
        // The level counts as finished once the robot's x is below the end marker's x.
        if (!dead && Time.time - startTime > 0.5f){
            if (transform.position.x < end.transform.position.x) {
                if (Application.loadedLevel + 1 < Application.levelCount) {
                    // Marks this level with 1 and the previous one with 2 before loading the next;
                    // after the last level it goes back to scene 0. A status already saved for this
                    // level is kept, so replaying a done level loses no progress.
                    if (!PlayerPrefs.HasKey(string.Format("{0}", (Application.loadedLevel)))) {
                        PlayerPrefs.SetInt(string.Format("{0}", (Application.loadedLevel)), 1);
                    }
                    PlayerPrefs.SetInt(string.Format("{0}", (Application.loadedLevel-1)), 2);
                    Application.LoadLevelAsync(Application.loadedLevel+1);
                }
                else {
                    // On the last scene this level's status is overwritten with 1 whether or not
                    // it was already saved.
                    PlayerPrefs.SetInt(string.Format("{0}", (Application.loadedLevel)), 1);
                    PlayerPrefs.SetInt(string.Format("{0}", (Application.loadedLevel-1)), 2);
                    Application.LoadLevelAsync(0);
                }
            }
            c1 = C1.GetComponent<check_trigger>().rect;
            c1_1 = C1_1.GetComponent<check_trigger>().rect;
            c1_2 = C1_2.GetComponent<check_trigger>().rect;
            c2 = C2.GetComponent<check_trigger>().rect;
            c2_1 = C2_1.GetComponent<check_trigger>().rect;
            c2_2 = C2_2.GetComponent<check_trigger>().rect;
            u0 = U0.GetComponent<check_trigger>().rect;
            d0 = D0.GetComponent<check_trigger>().rect;
            u1 = U1.GetComponent<check_trigger>().rect;
            
            if (c1_1 || c1_2) {
                c1 = true;
            }
            if (c2_1 || c2_2) {
                c2 = true;
            }
            float time = Time.fixedDeltaTime;
            Vector3 push = Vector3.zero;
            if (Application.platform != RuntimePlatform.Android) {
                // Keyboard axes fill X and Y only when nothing has set them this step, so values
                // written by gamebuttons take precedence.
                if (Input.GetAxis ("Vertical") != 0 && Y == 0)
                    Y = Input.GetAxis ("Vertical");
                if (Input.GetAxis ("Horizontal") != 0 && X == 0)
                    X = Input.GetAxis ("Horizontal");
            }
            if (X != 0) {
                foreach (GameObject j in wheels) {
                    j.transform.Rotate(Vector3.up * 300 * X * time);
                }
            }
            if (Y != 0) {
                // u0 blocks growth (Y ≥ 0) and d0 blocks shrinking (Y ≤ 0) while their sensors
                // touch something.
                if (u0 && Y >= 0) { 
                    //Nothing
                }
                else {
                    if (d0 && Y <= 0) {
                        //Nothing
                    }
                    else {
                        // The stretch runs only if the arms' new x scale stays within 0 to 1; a
                        // step that would overshoot is skipped, not clamped. With a 0.02 s step
                        // and Y = 3, the arms grow 0.06, Up moves 0.138 and Down moves −0.18.
                        if (arms.transform.localScale.x + Y* time <= 1.0f) {
                            if (arms.transform.localScale.x + Y * time >= 0f) {
                                arms.transform.localScale = new Vector3(arms.transform.localScale.x + Y*time, 1f, 1f);
                                Up.transform.localPosition = new Vector3(Up.transform.localPosition.x + 2.3f*Y*time, 0f, 0f);
                                if (u1) {
                                    transform.Translate(Vector3.right*2.3f*Y*time);
                                }
                                legs.transform.localScale = new Vector3(legs.transform.localScale.x + Y*time, 1f, 1f);
                                Down.transform.localPosition = new Vector3(Down.transform.localPosition.x - 3.0f* Y * time, 0f, 0f);
                            }
                        }
                    }
                }
            }
            // c1 blocks positive X and c2 negative X. push.x has the opposite sign of X: X = 6, k
            // = 1 and a 0.02 s step give −0.276, adding −2.76 to velocity.
            if (X > 0 && c1) {
                //Nothing
            }
            else {
                if (X < 0 && c2) {
                    //Nothing
                }
                else {
                    push.x = -2.3f * X * k * time;
                }
            }
            rigidbody.velocity += push*10;
            // Only the x component is clamped, to ±5·k; y and z are left to physics.
            if (rigidbody.velocity.x > 5*k) {
                rigidbody.velocity = new Vector3(5 * k, rigidbody.velocity.y, rigidbody.velocity.z);
            }
            if (rigidbody.velocity.x < -5*k) {
                rigidbody.velocity = new Vector3(-5 * k, rigidbody.velocity.y, rigidbody.velocity.z);
            }
            Y = 0;
            X = 0;
        }
    }
}
