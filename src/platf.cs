/*
 * Moves a platform and carries a player standing on it. With goo set it slides continuously.
 * Otherwise it shuttles between its start x and start minus diap whenever nothing lies within one
 * unit below it, and it stays still with the pass texture when something does. A ray cast upward
 * finds a Player with Shar_Health and parents that object's wolk to the platform, unparenting it
 * when the ray hits nothing.
 */
using UnityEngine;

public class platf : MonoBehaviour {
    public float speed = 1f;
    public float diap = 4f;
    public Texture2D act;
    public Texture2D pass;
    private bool back;
    private float target;
    private float start;
    private bool cach;
    public bool goo;
    private GameObject tot;

    // Use this for initialization
    void Start() {
        start = transform.position.x;
        // With diap = 4 and start x = 10 the turn point is x = 6; with diap = 0 neither leg's test
        // passes, so the platform never moves.
        target = transform.position.x - diap;
    }

    void FixedUpdate() {
        if (goo) {
            transform.Translate(Vector3.right*Time.fixedDeltaTime*speed);
        }
        else {
            if(!Physics.Raycast(transform.position, Vector3.down, 1f)) {
                if (act) {
                    renderer.material.mainTexture = act;
                }
                if (!back) {
                    if ((diap < 0 && transform.position.x < target) || (diap > 0 && transform.position.x > target)) {
                        transform.Translate(Vector3.right*Time.fixedDeltaTime*speed);
                    }
                    else {
                        back = true;
                    }
                }
                else {
                    if ((diap > 0 && transform.position.x < start) || (diap < 0 && transform.position.x > start)) {
                        transform.Translate(Vector3.left*Time.fixedDeltaTime*speed);
                    }
                    else {
                        back = false;
                    }
                }
            }
            else {
                if (pass) {
                    renderer.material.mainTexture = pass;
                }
            }
            RaycastHit hit;
            if (Physics.Raycast(transform.position, Vector3.up, out hit, 1f)) {
                if (hit.collider.gameObject.tag == "Player" && hit.collider.GetComponent<Shar_Health>()) {
                    // Parenting starts on the second consecutive step the player is seen; the
                    // first step only records it in tot for later release.
                    if (cach) {
                        hit.collider.GetComponent<Shar_Health>().wolk.transform.parent = transform;
                    }
                    else {
                        cach = true;
                        tot = hit.collider.GetComponent<Shar_Health>().wolk;
                    }
                }
            }
            else {
                cach = false;
                if (tot != null) {
                    tot.transform.parent = null;
                    tot = null;
                }
            }
        }
    }
}
