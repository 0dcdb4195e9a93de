using UnityEngine;

public class stack : MonoBehaviour {
    private GameObject q;

    // Use this for initialization
    void Start() {
        q = GameObject.Find("WolfSpawner");
    }

    // Update is called once per frame
    void Update() {
        // When every child in the wave has been destroyed, the spawner is asked for a new wave and
        // this group removes itself.
        if (transform.childCount == 0) {
            q.SendMessage("newwave");
            Destroy(gameObject);
        }
    }
}
