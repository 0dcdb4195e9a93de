/*
 * Animates one life token. killem stores a target and starts moving the token along its local left
 * axis. When its world x passes the target's, it plays its sound and sends die once, and it
 * destroys itself beyond x = 21.
 */
using UnityEngine;

public class heart : MonoBehaviour {
    private bool kill;
    private GameObject tokill;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (kill) {
            transform.Translate(Vector3.left * 10f * Time.deltaTime);
            if (tokill != null) {
                if (transform.position.x > tokill.transform.position.x) {
                    audio.Play();
                    tokill.SendMessage("die");
                    tokill = null;
                }
            }
            if (transform.position.x > 21f) {
                kill = false;
                Destroy(gameObject);
            }
        }
    }
    void killem (GameObject q) {
        tokill = q;
        kill = true;
    }
}
