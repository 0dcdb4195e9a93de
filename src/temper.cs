using UnityEngine;

/// <summary>
/// Outlives level loads; state is the world whose level screen the menu reopens, or -1 for none.
/// </summary>
public class temper : MonoBehaviour {
	public int state = -1;

	void Awake (){
		DontDestroyOnLoad(gameObject);
	}
}
