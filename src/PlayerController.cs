/*
 * Handles player input and shooting behind the static share. The right mouse button toggles
 * between the normal and zoomed camera and UI sets, and Space fires. A shot casts a 2000-unit ray
 * from BulletSpawner along the zoom camera's forward: Target or Victim hits go to their Biban, and
 * any other hit zooms back out after 1.5 s. Every shot also spawns a visual bullet, shakes this
 * object and panics the victims.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public static PlayerController share;

	public GameObject UIZoom;
	public GameObject UINormal;
	public GameObject CameraNormal;
	public GameObject CameraZoom;
	public GameObject currentCam;
    public Transform BulletSpawner;
    public GameObject Bullet;
	bool zoom;
	
	void Start () {
		share = this;
		zoom = false;
		currentCam = CameraNormal;
	}

	public void Zoom(bool zoomIn){
		zoom = zoomIn;
		CameraNormal.SetActive (!zoomIn);
		UINormal.SetActive (!zoomIn);
		CameraZoom.SetActive(zoomIn);
		UIZoom.SetActive (zoomIn);
		if (zoomIn) {
			currentCam = CameraZoom;		
		} else {
			currentCam = CameraNormal;
		}
	}

	public void Shoot(){
        Debug.DrawRay(BulletSpawner.position, 1000 * CameraZoom.transform.forward, Color.red, 10);
        RaycastHit hit;
		if (Physics.Raycast (BulletSpawner.position, CameraZoom.transform.forward, out hit, 2000)){
			// Both tags go through Biban to GameController.TrungDan, where the tag decides between
			// a scored hit and a loss.
			if(hit.transform.tag.Equals("Target") ||hit.transform.tag.Equals("Victim")){
				hit.transform.GetComponent<Biban>().HitByRay(hit.point,hit.normal);
			}else{
				StartCoroutine(DelayZoomOut());
			}
		}
		GameObject bullet = Instantiate (Bullet);
		bullet.transform.position = BulletSpawner.position;
		bullet.transform.rotation = CameraZoom.transform.rotation;
		iTween.ShakeRotation(gameObject, 2*Vector3.one, 1);
		GameController.share.PanicAll ();
	}

	IEnumerator DelayZoomOut(){
		yield return new WaitForSeconds(1.5f);
		Zoom (false);	
	}

	void Update () {
		if (Input.GetMouseButtonDown (1)) {
			Zoom(!zoom);
		}

		if (Input.GetKeyDown (KeyCode.Space)) {

			Shoot ();
		
}
		
}
}
