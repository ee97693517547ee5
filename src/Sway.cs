/*
 * Every second it picks a new goal within radiusSphere of the current position and eases toward it
 * each frame, so the object wanders.
 */
using UnityEngine;

public class Sway : MonoBehaviour {

	Vector3 posRandom;
	public float radiusSphere = 2;
	void Start () {
		posRandom = transform.position;
		InvokeRepeating ("RandomPosition",1 ,1);
	}

	public void RandomPosition(){
		posRandom = Random.insideUnitSphere * radiusSphere  + transform.position ;	
	}

	void Update () {
		transform.position = Vector3.Lerp (transform.position, posRandom, Time.deltaTime);
	}
}
