/*
 * Shows the lose display by playing an attached sound, if any, and growing the object from zero to
 * full scale.
 */
using UnityEngine;

public class LoseController : MonoBehaviour {
    public static LoseController share;

    // Use this for initialization
    void Start () {
        share = this;
    }

    public void ShowLose() {
        if (this.GetComponent<AudioSource> () != null) {
            this.GetComponent<AudioSource> ().Play ();
        }
        // iTween calls ApplyScale each update with values from 0 to 1 over two seconds.
        iTween.ValueTo (this.gameObject, iTween.Hash ("time", 2f, "from", 0, "to", 1, "easetype", iTween.EaseType.easeInBounce, "onupdate", "ApplyScale", "oncomplete", "CompleteScale"));
    }

    void ApplyScale(float scale) {
        this.transform.localScale = Vector3.one * scale;
    }

	// Update is called once per frame
	void Update () {
		
	}
}
