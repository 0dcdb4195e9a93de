/*
 * Tracks hit points that polychi reduces. Once health drops below 1, Update acts a single time,
 * playing the attached audio if any and sending die to wolk, or destroying itself when wolk is
 * unset.
 */
using UnityEngine;

public class Shar_Health : MonoBehaviour {
    public int health = 1;
    public GameObject wolk;
    private bool dead;

    // Use this for initialization
    void Start() {
        
    }
    
    // Update is called once per frame
    void Update() {
        if (health < 1 && !dead) {
            dead = true;
            if (audio) {
                audio.Play();
            }
            if (wolk != null) {
                wolk.SendMessage("die", SendMessageOptions.DontRequireReceiver);
            }
            else {
                Destroy(gameObject);
            }
        }
    }

    void polychi(int damage) {
        health -= damage;
    }
}
