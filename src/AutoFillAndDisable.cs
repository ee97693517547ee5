/*
 * Each time it is enabled, it refills a UI Image to full and drains it by 0.02 per frame,
 * deactivating the object when the fill reaches zero.
 */
using UnityEngine;

public class AutoFillAndDisable : MonoBehaviour {

	public bool _IsEnable ;

	void Start () {
	}

	void OnEnable(){
		GetComponent<UnityEngine.UI.Image> ().fillAmount = 1;
		_IsEnable = true;
	}

	void Update () {
		if (_IsEnable) {
			GetComponent<UnityEngine.UI.Image> ().fillAmount -= 0.02f;	
			if (GetComponent<UnityEngine.UI.Image> ().fillAmount == 0) {
				_IsEnable = false;
				gameObject.SetActive(false);
			}
		}
	}
}
