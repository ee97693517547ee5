/*
 * Plays its AudioSource if there is one and activates one random child; children that are already
 * active stay on.
 */
using UnityEngine;

public class RandomEffect : MonoBehaviour {

	void Start () {
	}

	public void ChooseEffect(){
		if (GetComponent<AudioSource> ()!=null) {
			GetComponent<AudioSource>().Play();		
		}
		int number = Random.Range (0, transform.childCount);
		
		transform.GetChild (number).gameObject.SetActive (true);
	}

	void Update () {
	}
}
