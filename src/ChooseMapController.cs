/*
 * Map-menu controller reached through the static share: it loads scenes, shows an ad and swaps the
 * mission panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ChooseMapController : MonoBehaviour {

	public static ChooseMapController share;
	int CurrentMap;
	string CurrentMapStr="null";
	public Transform mission;
	public GameObject map;
	public GameObject mapName;

	public List<Sprite> ListMap;
	void Start () {
		share = this;
	}

	void Update () {
	}

	public void ShowAds(){
		Advertisement.Show();
	}

	public void OnClick_LoadScene(string sceneName) {
			Application.LoadLevel(sceneName);
	}

	public void OnClick_OpenMap(string name){
		// Clicking the map that is already open returns early, so its mission is not rebuilt.
		if (CurrentMapStr == name) {
			return;
		}
		if (mission.childCount > 0) {
			Destroy(mission.GetChild(0).gameObject);		
		}
		CurrentMapStr = name;
		// Loads the prefab at Mission/ plus name from Resources; resetting its local position and
		// scale makes it sit at the mission parent's origin.
		GameObject missionSpawn = (GameObject)Instantiate (Resources.Load ("Mission/" + name,typeof(GameObject)));
		missionSpawn.transform.SetParent (mission);
		missionSpawn.transform.localPosition = Vector3.zero;
		missionSpawn.transform.localScale = Vector3.one;
	}
}
