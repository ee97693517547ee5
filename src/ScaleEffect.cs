/*
 * Whenever it is enabled, it grows the object from zero to full scale over t seconds with iTween
 * spring easing, then deactivates it, so the next enable replays the pop.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour {

	public float t =0.8f;

	void Start () {
	}

	void OnEnable(){
		transform.localScale = Vector3.zero;
		iTween.ValueTo(gameObject, iTween.Hash("time",t,"from",0,"to",1,"easetype",iTween.EaseType.spring,"onupdate","ApplyScale",
		                                       "oncomplete", "CompleteScale"));   
	}

	void CompleteScale(){
		gameObject.SetActive (false);
	}

	void ApplyScale(float scale){
		transform.localScale = scale * Vector3.one;
	}


	void Update () {
	}
}
