/*
 * Enemy that walks left, cycling frames 0, 1, 2, 1 every delta. At x L it stops, plays inflate
 * frames 3 to 5 at twice delta each, turns on q1 and q2, then flies along its local back axis
 * while cycling frames 6 to 8. Above height H it sends killme to hearts_killers and walks again;
 * crossing L2 after that pins it, shows frame 9 and sends die to the Player. Its own die message
 * makes it fall and spin with frame 10, and it is destroyed below y -6. wolfs needs at least 11
 * frames.
 */
using UnityEngine; 
using System.Collections; 

public class wolf_animator : MonoBehaviour {

	public GameObject[] wolfs;
	public float delta;
	private bool walk = true;
	private bool nadutie = false;
	private bool ulet = false;
	private bool uletel = false;
	private bool doletel = false;
	private bool dead = false;
	public float L = 5;
	public float H = 4;
	public float L2 = 1;
	public float speedX = 2;
	public float speedY = 2;
	private float temp;
	public GameObject q1;
	public GameObject q2;
	private GameObject player;
	
	void  Start (){
		player = GameObject.FindGameObjectWithTag("Player");
		StartCoroutine(Walk());
	}

	IEnumerator  Walk (){
		deactivate();
		wolfs[0].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[0].active = false;
		wolfs[1].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[1].active = false;
		wolfs[2].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[2].active = false;
		wolfs[1].active = true;
		yield return new WaitForSeconds(delta);
		// The cycle restarts itself while walk is true; nadut and die set walk false.
		if (walk) StartCoroutine(Walk());
	}

	IEnumerator  nadut (){
		walk = false;
		deactivate();
		wolfs[3].active = true;
		yield return new WaitForSeconds(delta*2);
		wolfs[3].active = false;
		wolfs[4].active = true;
		yield return new WaitForSeconds(delta*2);
		wolfs[4].active = false;
		wolfs[5].active = true;
		yield return new WaitForSeconds(delta*2);
		ulet = true;
		q1.active = true;
		q2.active = true;
		StartCoroutine(polet());
	}
	
	IEnumerator polet(){
		deactivate();
		wolfs[6].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[6].active = false;
		wolfs[7].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[7].active = false;
		wolfs[8].active = true;
		yield return new WaitForSeconds(delta);
		wolfs[8].active = false;
		wolfs[7].active = true;
		yield return new WaitForSeconds(delta);
		if (ulet) StartCoroutine(polet());
	}

	void  Update (){
		if (walk){
			transform.Translate(Vector3.left * Time.deltaTime * speedX);
		}
		if (ulet && !doletel){
			transform.Translate(Vector3.back * Time.deltaTime * speedY);
		}
		// uletel makes this switch to inflating happen once.
		if (transform.position.x < L && !uletel){
			transform.position = new Vector3(L, transform.position.y, transform.position.z);
			uletel = true;
			StopAllCoroutines();
			StartCoroutine(nadut());
		}
		if (transform.position.x < L2 && uletel){
			transform.position = new Vector3(L2, transform.position.y, transform.position.z);
			uletel = true;
			StopAllCoroutines();
			deactivate();
			wolfs[9].active = true;
			if (player != null) player.SendMessage("die", SendMessageOptions.DontRequireReceiver);
		}
		// doletel makes this happen once; die also sets it, so a dead wolf never reaches this.
		if (transform.position.y > H && !doletel){
			doletel = true;
			transform.position = new Vector3(transform.position.x, H, transform.position.z);
			FindObjectOfType<hearts_killers>().SendMessage("killme", gameObject);
			q1.active = true; q2.active = false;
			StopAllCoroutines();
			walk = true;
			StartCoroutine(Walk());
		}

		if (transform.position.y < -6){
			Destroy(gameObject);
		}

		if (dead){
			// Falls in world space, so the spin does not change its path, at three times speedY.
			transform.Translate(Vector3.down * Time.deltaTime * 3 * speedY, Space.World);
			transform.Rotate(Vector3.up * 130 * Time.deltaTime);
		}
	}
	
	private void deactivate(){
		foreach (GameObject gmo in wolfs){
			gmo.active = false;
		}
	}

	private void die(){
		if (!dead){
			// Parenting to the camera makes the falling wolf move along with the camera.
			transform.parent = Camera.main.transform;

			doletel = true;
			walk = false;
			dead = true;
			StopAllCoroutines();
			deactivate();
			wolfs[10].active = true;
		}
	}
}
