using UnityEngine;

public class hearts_killers : MonoBehaviour {
    public int lives = 3;
    public GameObject[] h;
    public GameObject qw;
    private int i;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
    void killme (GameObject q) {
        // Only three hearts are ever sent; further calls do nothing, so h needs at least three
        // entries.
        if (i < 3) {
            Instantiate(qw, transform.position, transform.rotation);
            h[i].SendMessage("killem", q);
            lives -= 1;
            i += 1;
        }
    }
}
