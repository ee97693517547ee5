/*
 * Moves forward 2.5 units per frame, not per second, and destroys itself on its first collision.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

	bool Moving;
	float speed = 2.5f;

	void Start () {
		Moving = true;
	}
	
	void OnCollisionEnter(Collision collision){
		Destroy (gameObject);
	}
	
	void Update () {
		if (Moving) {
			transform.Translate(Vector3.forward*speed);
		}
	}
}
