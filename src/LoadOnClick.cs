/*
 * Exposes a button handler that loads the named scene.
 */
using UnityEngine;

public class LoadOnClick : MonoBehaviour {
	void Start () {
		
	}
	
	public void OnClick_LoadScene(string sceneName) {
			Application.LoadLevel(sceneName);
	}

	void Update () {
		
	}
}
