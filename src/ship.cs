using UnityEngine;

public class ship : MonoBehaviour {
    public float speed = 10f;
    public int damag = 1;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
    void OnTriggerEnter (Collider other) {
        // Unlike a bullet, the ship stays after contact and damages every trigger it enters.
        other.gameObject.SendMessage("polychi", damag, SendMessageOptions.DontRequireReceiver);
    }
}
