/*
 * Rotates this object from one-finger touch drags. A moving touch sets per-axis velocities, every
 * frame with a finger down adds them to the accumulated angles, and with no touch they decay
 * toward zero without being applied. The angles are clamped and then set as an absolute rotation.
 * ChangeSpeedZoom ties drag sensitivity to the zoom camera's field of view.
 */
using UnityEngine;

public class DragMouseOrbit : MonoBehaviour
{

    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float xMinLimit = -20f;
    public float xMaxLimit = 20f;

    public float smoothTime = 2f;

    float amount = 0.02f;
    float maxAmount = 0.03f;
    float Smooth = 3.0f;
    int SmoothRotation = 2;
    int tiltAngle = 25;

    float rotationYAxis = 0.0f;
    float rotationXAxis = 0.0f;

    float velocityX = 0.0f;
    float velocityY = 0.0f;

	PlayerController playerController;
	bool isRotating;
	Vector3 mouseOrigin;

	Vector3 def;

    void Start()
    {
		if (GetComponent<Rigidbody>() != null)
        {
			GetComponent<Rigidbody>().freezeRotation = true;
        }
		
		playerController = GetComponent<PlayerController> ();
		def = transform.localPosition;
    }

	public void ChangeSpeedZoom(){
		// Uses half the field of view; for example, 30 degrees gives a speed of 15, so a narrower
		// zoom turns less per pixel dragged.
		xSpeed = playerController.CameraZoom.GetComponent<Camera> ().fieldOfView/2;
		ySpeed = playerController.CameraZoom.GetComponent<Camera> ().fieldOfView/2;
	}

    void Update()
    {
    }

	// Update is called once per frame
    void LateUpdate()
    {
		if (Input.touchCount < 1)
		{
			velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
			return;
		}
		
		// Velocity is only replaced on a moving touch. A touch held still keeps adding the last
		// velocity every frame; it eases off while no finger is down.
		if (Input.touches[0].phase==TouchPhase.Moved) {
			velocityY = xSpeed *  Input.touches[0].deltaPosition.x ;
			velocityX = -ySpeed *  Input.touches[0].deltaPosition.y ;		
		}

		rotationXAxis += velocityX;
		rotationYAxis += velocityY;
		// The axis names cross over: rotationXAxis is pitch and is held to the y limits, while
		// rotationYAxis is yaw and is held to the x limits.
		rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);
		rotationYAxis = ClampAngle(rotationYAxis, xMinLimit, xMaxLimit);

		transform.rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
