/*
 * Counts t down each frame and destroys its GameObject once t falls below zero.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float t;
	bool count;

	void Start () {
	}

	void Update () {
		t -= Time.deltaTime;
		if (t < 0) {
			DestroyImmediate(gameObject);
		}
	}
}
