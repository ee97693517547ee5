/*
 * Turns the object from a one-finger drag: drag builds a per-axis speed that decays toward zero
 * without a moving touch, is capped by Xmax and Ymax, and is added to the Euler angles each frame
 * before ClampAngle limits pitch and yaw. The zoom and normal methods swap the caps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class rotate : MonoBehaviour {

	private float ymove;
	private float xmove;

	private Quaternion newOrientation;

	public float sensitivity = 23f;
	public float delay = 20f;

	private int Xmax = 10;
	private int Ymax = 10;

	public int LimitAngleXmin = -20;
	public int LimitAngleXmax = 20;
	public int LimitAngleYmin = -20;
	public int LimitAngleYmax = 20;

	void Start() {
		// Replaces the field defaults of 10 with the normal cap of 15.
		ChangeNormalSpeed ();
	}

	public void ChangeZoomSpeed() {//ズーム中はドラッグ量を少なくするメソッド
		Xmax = 4;
		Ymax = 4;
	}

	public void ChangeNormalSpeed() {//通常時に戻す
		Xmax = 15;
		Ymax = 15;
	}

	void Update () {
		if (Input.touchCount > 0) {
			// A stationary finger matches no branch, so the speed holds instead of decaying.
			if (Input.touches [0].phase == TouchPhase.Began) {
				ymove = Mathf.Lerp (ymove, 0, Time.deltaTime * delay);
				xmove = Mathf.Lerp (xmove, 0, Time.deltaTime * delay);
			} else if (Input.touches [0].phase == TouchPhase.Moved) {
				ymove += Input.touches[0].deltaPosition.y * sensitivity;
				xmove += Input.touches[0].deltaPosition.x * sensitivity;
			} else if (Input.touches [0].phase == TouchPhase.Ended) {
				ymove = Mathf.Lerp (ymove, 0, Time.deltaTime * delay);
				xmove = Mathf.Lerp (xmove, 0, Time.deltaTime * delay);
			}
		} else {
			ymove = Mathf.Lerp (ymove, 0, Time.deltaTime * delay);
			xmove = Mathf.Lerp (xmove, 0, Time.deltaTime * delay);
		}

		xmove = Mathf.Clamp(xmove, -Xmax, Xmax);
		ymove = Mathf.Clamp(ymove, -Ymax, Ymax);

		// The speeds act as degrees per second; vertical drag drives the X (pitch) angle with its
		// sign flipped.
		var keep = transform.eulerAngles + (Time.deltaTime * new Vector3(-ymove, xmove, 0));

		keep.x = ClampAngle (keep.x, LimitAngleYmin, LimitAngleYmax);
		keep.y = ClampAngle (keep.y, LimitAngleXmin, LimitAngleXmax);

		transform.localRotation = Quaternion.Euler (keep);
	}

	/// <summary>
	/// Example: 30 gives diff 210, then 30, clamped to 20 and returned as 380, the same angle as
	/// 20; 350 gives -10, returned as 350.
	/// </summary>
	public static float ClampAngle(float currentValue,float minAngle,float maxAngle,float clampAroundAngle=0)
	{
		float diff = currentValue - (clampAroundAngle + 180.0f);

		// currentValueがその算出した値未満の時は
		// ０以上にします

		while (diff < 0) diff += 360;

		// その値から360で割った
		//時の余りを出します。　　０から３６０
		diff = Mathf.Repeat(diff, 360.0f);

		// その値から180を引いて出した値を
		//はみ出し設定してその値を返します。
		return Mathf.Clamp(diff-180, minAngle, maxAngle)
			+ 360 + clampAroundAngle;
	}
}
