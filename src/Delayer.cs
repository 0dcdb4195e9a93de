using System.Collections;
using UnityEngine;

public class Delayer : MonoBehaviour {
    public GameObject deadmenu;

    // Use this for initialization
    void Start() {
        // Looked up once at start, so the menu must exist under this exact name when the scene
        // loads; if it is missing, the wait ends without showing anything.
        deadmenu = GameObject.Find("DeadMenu");
        StartCoroutine(Wait());
    }

    IEnumerator Wait () {
        yield return new WaitForSeconds(2f);
        if (deadmenu != null) {
            deadmenu.SetActiveRecursively(true);
        }
    }

    // Update is called once per frame
    void Update() {
        
    }
}
