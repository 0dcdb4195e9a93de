/*
 * Spawns wave prefabs in the order listed in stack_index: the first in Start, each later one when
 * newwave runs. When the list is used up, win deletes every object tagged "button", waits two
 * seconds and spawns winner at the main camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Wolf_spwnr : MonoBehaviour {

    public GameObject[] stacks;
    public GameObject winner;

    public int[] stack_index;

    /// <summary>
    /// Starts at 1 because index 0 is spawned in Start.
    /// </summary>
    int i = 1;
	// Use this for initialization
	void Start () {
        Instantiate(stacks[stack_index[0]], transform.position, transform.rotation);

	}

    IEnumerator win()
    {
        GameObject[] p;
        p = GameObject.FindGameObjectsWithTag("button");
        foreach (GameObject go in p)
        {
            Destroy(go);
        }
        yield return new WaitForSeconds(2);
        Instantiate(winner, Camera.main.transform.position, Camera.main.transform.rotation);
    }
	// Update is called once per frame
	void Update () {


	}


    void newwave()
    {
        if (i < stack_index.Length)
        {
            Instantiate(stacks[stack_index[i]], transform.position, transform.rotation);
            i++;
        }
        else
        {
            StartCoroutine(win());
        }
    }
}
