/*
 * Plays the Panic animation state on a child Animator found at Start; without one, Panic does
 * nothing.
 */
using UnityEngine;

public class AIPanic : MonoBehaviour {

	Animator anim;

	void Start () {
		if (GetComponentInChildren<Animator> () != null) {
			anim = GetComponentInChildren<Animator>();	
		}
	}

	public void Panic(){
		if (anim != null) {
			anim.Play ("Panic");
		}
	}

	void Update () {
	
	}
}
