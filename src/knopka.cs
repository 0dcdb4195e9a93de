/*
 * Runs a pressure switch that opens a door. The switch can move only upward from its start height.
 * Once pushed more than 0.5 above it, the switch locks there, turns green and loses its rigidbody.
 * It then raises the door at one unit per second until the door's world y reaches its start plus
 * H.
 */
using UnityEngine;

public class knopka : MonoBehaviour {
    public float H;
    private float max;
    private float min;
    private float max1;
    public Texture2D green;
    private bool nagata;
    private bool end;
    public GameObject door;
    public bool world = true;

    // Use this for initialization
    void Start() {
        min = transform.position.y;
        max = transform.position.y + 0.5f;
        max1 = door.transform.position.y + H;
    }

    // Update is called once per frame
    void Update() {
        if (transform.position.y < min) {
            transform.position = new Vector3(transform.position.x, min, transform.position.z);
        }
        if (transform.position.y > max && !nagata) {
            transform.position = new Vector3(transform.position.x, max, transform.position.z);
            renderer.material.mainTexture = green;
            nagata = true;
            Destroy(rigidbody);
        }
        if (nagata && !end) {
            if (door.transform.position.y < max1) {
                if (world) {
                    door.transform.Translate(Vector3.up * Time.deltaTime, Space.World);
                }
                else {
                    // With world false the door moves along its own up axis, but the stop test
                    // still uses world y.
                    door.transform.Translate(Vector3.up * Time.deltaTime);
                }
            }
            else {
                end = true;
            }
        }
    }
}
