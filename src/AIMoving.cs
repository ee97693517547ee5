/*
 * Drives a path-following mover. After a 0.3 s start delay, each frame it turns toward the current
 * child of Listpath and moves forward at a speed that climbs toward a top speed re-rolled every
 * second. Coming within far of a waypoint advances to the next one and wraps to the first after
 * the last. Unless NotCar is set, each wrap shows one random child model and hides the rest, and
 * Horn plays a child AudioSource on a random fixed interval. Contact with Stair-tagged objects
 * pitches the body up or down.
 */
using UnityEngine;
using System.Collections;

public class AIMoving : MonoBehaviour {
	 public float Maxspeed = 9f;
	 public float Minspeed = 3f;
	 private float topSpeed = 9f;
	 public float currentSpeed;
	 public float decellarationSpeed = 6.34f;
	 public float far;
	 public int currentPathObj = 0;
	 public Transform Listpath;
	 bool _isRacing = false;
	 public bool NotCar = false;

	 void Start(){
		Init ();
	}
	
	public void Init(){
		currentSpeed = 2;
		InvokeRepeating ("RandomMaxSpeed", 0.5f, 1);
		if (!NotCar) {
			// The interval is picked once, here, and the int overload excludes its upper bound, so
			// it is a whole number of 5 to 9 seconds.
			InvokeRepeating ("Horn", 1, Random.Range (5, 10));
		}
		StartCoroutine (ReadyRace ());
	}
	
	void Horn(){
		GetComponentInChildren<AudioSource> ().Play ();
	}

	IEnumerator ReadyRace(){
		yield return new WaitForSeconds (0.3f);
		_isRacing = true;
	}
	
	public void RandomMaxSpeed(){
		topSpeed = Random.Range (Minspeed, Maxspeed);
		far = Random.Range (2f, 4f);		
	}
	
	void IncreaseSpeed(){
		currentSpeed += 1.04f;
		if (currentSpeed >= topSpeed) {
			currentSpeed = topSpeed;		
		}
	}
	
	void DecreaseSpeed(){
		currentSpeed -= decellarationSpeed;
		if (currentSpeed <= 0) {
			currentSpeed = 0;				
		}
	}

	void Update () {
		if (_isRacing) {
			Steer ();
			Move ();
		}
	}

	void Steer(){
		if (Listpath.childCount == 0) {
			return;		
		}
		float Distance = Vector3.Distance (transform.position, Listpath.GetChild (currentPathObj).position);
		Quaternion targetRotation = Quaternion.LookRotation (Listpath.GetChild (currentPathObj).position - transform.position,Vector3.up);
		transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 12);		
		if (Distance <= far) {
			currentPathObj++;
			if (currentPathObj >= Listpath.childCount) {
				currentPathObj = 0;	
				if(!NotCar){
				Changingcar ();
				}
			}
		}
		
	}
	
	void Changingcar(){
		int number = Random.Range (0, transform.childCount);
		foreach (Transform t in transform) {
			t.gameObject.SetActive (false);		
		}
		transform.GetChild (number).gameObject.SetActive (true);
	}
	
	void Move(){
		IncreaseSpeed ();	
		this.transform.Translate (Vector3.forward * Time.deltaTime * currentSpeed);
	}
	float ang = 0;
	void OnCollisionStay(Collision other){
		if (other.transform.tag.Equals ("Stair")) {
			float yawDifference = Mathf.Abs (other.transform.eulerAngles.y - transform.eulerAngles.y);
			// A yaw gap of 90 to 270 degrees means facing against the stair. For example, a stair
			// at 0 and a body at 180 give 180, so ang rises by 10 per contact frame, capped at 25.
			if (yawDifference >= 90 && yawDifference <= 270) {
				ang += 10;
				if (ang > 25) {
					ang = 25;
				}
			} else {
				ang -= 10;
				if (ang < -25) {
					ang = -25;
				}
			}
			transform.eulerAngles = new Vector3 (ang, transform.eulerAngles.y, 0);
		} else {
			ang = 0;
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		}
	}
}
