/*
 * Runs the level countdown behind the static share, which is set in Awake so other scripts can use
 * it from Start. TimerCount starts it, Update drains timerClock's fill and calls
 * GameController.LoseGameCall when time runs out, and Stop freezes it.
 */
using UnityEngine;

public class TimerController : MonoBehaviour {

	public static TimerController share;
	public UnityEngine.UI.Image timerClock;
	public float timeLeft = 300.0f;
	float totalTime;
	bool StartCount;
	void Awake () {
		share = this;
		StartCount = false;
	}
	
	public void TimerCount(float countdown = 1){
		timeLeft = countdown;
		totalTime = countdown;
		StartCount = true;
	}

	public void Stop(){
		StartCount = false;
	}

	/// <summary>
	/// Stars come from the remaining fill: below 0.3 gives 1, 0.3 to under 0.6 gives 2, and
	/// anything else gives 3. For example, 45 s left of 100 s is 0.45, which gives 2.
	/// </summary>
	public int Complete(){
		if (timerClock.fillAmount < 0.3f) {
			return 1;		
		}
		if (timerClock.fillAmount < 0.6f && timerClock.fillAmount >= 0.3f) {
			return 2;
		}
		return 3;
	}	
	
	public void FocusBump(){
		iTween.PunchPosition(gameObject, new Vector3(2, 2, 2), 2);
		iTween.PunchScale(gameObject, new Vector3(4, 4, 4), 2);
		iTween.PunchRotation(gameObject, new Vector3(2, 2, 2), 2);
	}
	
	void Update () {
		if ( StartCount ) {
			timeLeft -= Time.deltaTime;
			// totalTime holds the starting length so the clock shows the fraction remaining. For
			// example, 60 s left of 120 s fills half.
			timerClock.fillAmount = timeLeft / totalTime;
			if (timeLeft < 0) {
				StartCount = false;
				GameController.share.LoseGameCall();
			}
		}
	}
}
