/*
 * Fires bullets repeatedly after a first wait of delay seconds. Each shot shows spark, plays the
 * AudioSource if one is present, spawns bullet at spark's position and rotation, hides spark 0.4 s
 * later, then waits delata. With the defaults, shots come at 3 s and then every 1.4 s.
 */
using UnityEngine; 
using System.Collections; 

public class turrel : MonoBehaviour {

	public GameObject spark;
	public GameObject bullet;
	public float delata = 1;
	public float delay = 3;
	
	void  Start (){
		spark.active = false;
		StartCoroutine(dela());
	}
	
	IEnumerator  dela (){
		yield return new WaitForSeconds(delay);
		StartCoroutine(shoot());
	}
	
	IEnumerator  shoot (){
		spark.active = true;
		if (audio){
			audio.Play();
		}
		Instantiate(bullet, spark.transform.position, spark.transform.rotation);
		yield return new WaitForSeconds(0.4f);
		spark.active = false;

		yield return new WaitForSeconds(delata);
		// Each cycle starts a new coroutine and the current one then ends, so only one shooting
		// loop runs.
		StartCoroutine(shoot());
	}

	
	void  Update (){
		
	}
}
