/*
 * Runs a shooter that rises and falls on a rope. Each frame it turns the wheel and scrolls the
 * rope textures by the change in its y, stretches r2 to reach it, and fires on the right mouse
 * button except on Android. die clears every button-tagged object and replaces the shooter with a
 * tumbling dead_rab.
 */
using UnityEngine;

public class rabbit : MonoBehaviour {
    public GameObject bull;
    public float delta = 1f;
    public GameObject wheel;
    public GameObject r1;
    public GameObject r2;
    public GameObject r2_2;
    private float lasttime;
    public GameObject dead_rab;
    public GameObject dulo;
    private float lastY;
    // Use this for initialization
    void Start() {
        lasttime = Time.timeSinceLevelLoad;
    }
    
    // Update is called once per frame
    void Update() {
        wheel.transform.Rotate(Vector3.fwd*60*(transform.position.y - lastY));
        r1.renderer.material.SetTextureOffset("_MainTex", new Vector2(transform.position.y - lastY, 0));
        // At y = 0.15 the stretch is (1.15 − 0.15) + 3.5 = 4.5.
        float stretch = (1.15f - transform.position.y) + 3.5f;
        r2.transform.localScale = new Vector3(1, stretch, 1);
        r2_2.renderer.material.SetTextureOffset("_MainTex", new Vector2(transform.position.y - lastY, 0));
        r2_2.renderer.material.SetTextureScale("_MainTex", new Vector2(stretch, 1));
        lastY = transform.position.y;
        if (Input.GetMouseButton(1) && Application.platform != RuntimePlatform.Android) {
            shoot();
        }
    }
    void shoot() {
        // Shots are spaced at least delta seconds apart, timed from level load; the first needs
        // delta seconds after Start.
        if(Time.timeSinceLevelLoad - lasttime > delta) {
            audio.Play();
            lasttime = Time.timeSinceLevelLoad;
            Instantiate(bull, dulo.transform.position, transform.rotation);
        }
    }
    void die () {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("button");
        foreach (GameObject j in gos) {
            Destroy(j);
        }
        Destroy(r2);
        GameObject deadik = Instantiate(dead_rab, transform.position, transform.rotation) as GameObject;
        deadik.GetComponent<Rigidbody2D>().AddTorque(-20);
        deadik.GetComponent<Rigidbody2D>().AddForce( new Vector2( 1f, 3f));
        Destroy(gameObject);
    }
}
