using UnityEngine;

public class menuslider : MonoBehaviour {
	// Distance between two worlds on the world screen, and the shown world's distance from the first.
	public float shag;
	public float offset = 0;

	/// <summary>
	/// 1 shows the next world and -1 the previous one, staying between the first and the last; the
	/// worlds' holder w2 sits at -offset, and the dragged container goes back to 0.
	/// </summary>
	void move(int dir){
		Control control = Camera.main.GetComponent<Control>();
		float next = offset + dir*shag;
		if (next >= 0 && next <= shag*(control.kol_mirov - 1)){
			offset = next;
			control.w2.transform.localPosition = new Vector3(-offset, 0, 0);
		}
		back(dir);
	}

	void back(int dir){
		transform.position = Vector3.zero;
	}
}
