/*
 * Picks a texture index from the device's system language. Unless that index is the default 1, it
 * puts ch[index] on every object in gb, then destroys its own object.
 */
using UnityEngine;

public class Languge : MonoBehaviour {

	/// <summary>
	/// Indices up to 14 are read, so for each listed language to work ch needs at least 15 textures
	/// assigned in the inspector.
	/// </summary>
	public Texture2D[] ch = new Texture2D[2];
	public GameObject[] gb = new GameObject[2];
	private int i = 1;

	void Start () {
		switch (Application.systemLanguage){
			case SystemLanguage.Arabic:
				i = 0;
				break;
			case SystemLanguage.French:
				i = 2;
				break;
			case SystemLanguage.German:
				i = 3;
				break;
			case SystemLanguage.Indonesian:
				i = 4;
				break;
			case SystemLanguage.Italian:
				i = 5;
				break;
			case SystemLanguage.Japanese:
				i = 6;
				break;
			case SystemLanguage.Portuguese:
				i = 7;
				break;
			case SystemLanguage.Russian:
				i = 8;
				break;
			case SystemLanguage.Spanish:
				i = 9;
				break;
			case SystemLanguage.Turkish:
				i = 10;
				break;
			case SystemLanguage.Ukrainian:
				i = 11;
				break;
			case SystemLanguage.Vietnamese:
				i = 12;
				break;
			case SystemLanguage.Chinese:
				i = 13;
				break;
			case SystemLanguage.Korean:
				i = 14;
				break;
			default :
				i = 1;
				break;
		}
		// Index 1 covers every language not listed and leaves the textures of gb as they are.
		if (i != 1)
		foreach (GameObject gameObj in gb){
			gameObj.renderer.material.mainTexture = ch[i];
		}
		Destroy(gameObject);
	}
}
