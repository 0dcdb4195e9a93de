/*
 * Reports contact with colliders that have no rigidbody: rect is set while one stays inside the
 * trigger and cleared on any exit.
 */
using UnityEngine;

public class check_trigger : MonoBehaviour {
    public bool rect;

    // Use this for initialization
    void Start() {
    }

    void OnTriggerStay (Collider other) {
        if(!other.collider.rigidbody) {
            rect = true;
        }
    }
    void OnTriggerExit (Collider other) {
        rect = false;
    }
}
