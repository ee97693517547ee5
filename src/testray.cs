/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class testray : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
