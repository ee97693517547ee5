/*
 * Shows the end-of-level rank behind the static share. It plays its sound, tints the first
 * starCount images of Listrank white and the rest grey, and springs the panel's scale from 0 to 1
 * over 0.8 s, revealing BackButton when that ends. It also spawns the particle prefab 2 units
 * along world z from the normal camera.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowRankController : MonoBehaviour {

	public static ShowRankController share;
    public GameObject particle;
	public List<GameObject> Listrank;
	public GameObject BackButton;
	void Start () {
		share = this;
	}

	public void ShowRank(int starCount){
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource>().Play();		
		}
		// All stars are greyed first and then the first starCount are lit, so starCount must not
		// exceed Listrank.Count.
		foreach (GameObject star in Listrank) {
			star.GetComponent<Image>().color = Color.grey;
		}
		for (int j = 0; j< starCount; j++) {
			Listrank[j].GetComponent<Image>().color = Color.white;
		}
		iTween.ValueTo(gameObject, iTween.Hash("time",0.8f,"from",0,"to",1,"easetype",iTween.EaseType.spring,"onupdate","ApplyScale",
		                                              "oncomplete", "CompleteScale"));   
        GameObject newEffect = Instantiate(particle);
        newEffect.transform.position = PlayerController.share.CameraNormal.transform.position + new Vector3(0,0,2);
	}
	
	void ApplyScale(float scale){
		transform.localScale = scale * Vector3.one;
	}
	
	void CompleteScale(){
		BackButton.SetActive (true);
	}
	
	void Update () {
	}
}
