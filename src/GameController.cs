/*
 * Holds the level rules behind the static share. TrungDan judges each hit: a Victim-tagged object
 * schedules a zoom-out after 2.5 s and the lose screen after 2.8 s. An object in Target is
 * removed, plays a random hit effect and updates the counter text. When the list empties, the
 * timer stops and after 4 s a 1 to 3 star rank is shown and saved under the scene name. PanicAll
 * runs AIPanic on the Victims at most once per scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public static GameController share;
	public float time;
	public Text Targettxt;
	public GameObject randomEffectHit;
	public List<GameObject> Target;
	int TargetNumber;
	bool panicked;
	void Start () {
		share = this;
		panicked = false;
		TargetNumber = Target.Count;
		// TimerController sets its share in Awake, so it is ready before this Start runs.
		TimerController.share.TimerCount (time);	
	}
	public void TrungDan(GameObject hitObject){
		if (hitObject.tag.Equals ("Victim")) {
			StartCoroutine(BackToNormalShootScreen());							
			StartCoroutine(LoseGame());				
		}else{		
			foreach (GameObject target in Target) {
			if(hitObject== target){					
					// Removing inside the foreach only works because the loop breaks right after;
					// continuing would throw on the changed list.
					Target.Remove(target);					
					randomEffectHit.GetComponent<RandomEffect>().ChooseEffect();					
					Targettxt.text = "Target : " + (TargetNumber-Target.Count) + "/" + TargetNumber ;
					StartCoroutine(BackToNormalShootScreen());				
					// Runs after each hit that removes a target, but it only acts once Target is empty.
					StartCoroutine(FinishLevel());
					break;
				}
			}
		}
	}

	public void LoseGameCall(){
		StartCoroutine(BackToNormalShootScreen());				
		StartCoroutine(LoseGame());		
	}
	
	IEnumerator LoseGame(){
		yield return new WaitForSeconds(2.8f);
		LoseController.share.ShowLose();
	}
	IEnumerator BackToNormalShootScreen(){
		yield return new WaitForSeconds(2.5f);
		PlayerController.share.gameObject.GetComponent<rotate>().ChangeNormalSpeed();		
		PlayerController.share.Zoom (false);
	}

	
	IEnumerator FinishLevel(){
		if (Target.Count == 0) {
			TimerController.share.Stop();				
			TimerController.share.FocusBump();
			yield return new WaitForSeconds(4);
			ShowRankController.share.ShowRank(TimerController.share.Complete());
			PlayerPrefs.SetInt(Application.loadedLevelName,TimerController.share.Complete());
		}
	}
	
	public void BacktoMenu(){
		SceneManager.LoadScene("Menu");
	}
	
	public void ResetLevel(){
		SceneManager.LoadScene(Application.loadedLevelName);
	}

	public void PanicAll(){
		if (panicked) {
			return;		
		}
		panicked = true;
		GameObject[] victim = GameObject.FindGameObjectsWithTag("Victim");
		if (victim.Length >= 1) {
			for (int i =0;i < victim.Length ;i ++){
				if(victim[i].GetComponentInChildren<AIPanic>() != null){
					victim[i].GetComponentInChildren<AIPanic>().Panic();				
				}			
			}		
		}
	}
	
	void Update () {
	}
}
