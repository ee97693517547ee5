/*
 * Reacts to a raycast hit on this body. It pushes the Rigidbody at the hit point, reports the root
 * object to GameController.TrungDan, spawns Blood and Wound prefabs at the hit parented to this
 * body, and disables the nearest parent Animator.
 */
using UnityEngine;

public class Biban : MonoBehaviour {

	public  GameObject Blood;
	public GameObject Wound;
	public float force = -0.001f;
	// Use this for initialization
	void Start () {
	}

	public void HitByRay(Vector3 point, Vector3 normal){
		GetComponent<Rigidbody>().AddForceAtPosition (normal*force,point);
		GameController.share.TrungDan(transform.root.gameObject);
		GameObject blood = Instantiate(Blood);
		blood.transform.position = point;
		blood.transform.eulerAngles = normal*-1;
		blood.transform.parent = transform;

		GameObject wound = Instantiate (Wound);
		wound.transform.position = point;
		wound.transform.eulerAngles = normal*-1;
		wound.transform.parent = transform;

		if (GetComponentInParent<Animator> () != null) {
			GetComponentInParent<Animator> ().enabled = false;		
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
