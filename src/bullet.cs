using UnityEngine;

public class bullet : MonoBehaviour {
    public float speed = 10f;
    public int damag = 1;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Bullets move along their own left axis, so spawn rotation sets the firing direction.
        transform.Translate(Vector3.left * Time.deltaTime * speed);
    }
    void OnTriggerEnter (Collider other) {
        other.gameObject.SendMessage("polychi", damag, SendMessageOptions.DontRequireReceiver);
        // The bullet is destroyed on any trigger contact, including objects that take no damage.
        Destroy(gameObject);
    }
}
