/*
 * Registers this camera with the game singleton as either the inside or the outside view. The
 * outside one starts hidden. Once it is activated, it waits timeToEnd seconds and then orbits the
 * follow target at 30 degrees per second.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	private FenneVelGame GS;
	
	public bool inside;
	public float timeToEnd;
	private float timer;
	
	private EVP.VehicleCameraController camControl;


	// Use this for initialization
	void Start () 
	{
		GS = FenneVelGame.Instance;
	
		if (inside)
		{
			GS.cameraInside = this.gameObject;
		}
		else
		{
			GS.cameraOutside = this.gameObject;
			GS.cameraOutside.SetActive(false);	
			timer = timeToEnd;
		}
	
		camControl = GetComponent<EVP.VehicleCameraController>();
	}
	
	void FixedUpdate()
	{
		if (this.gameObject.activeSelf && !inside)
		{
			if (timer > 0)
			{
				timer -= Time.deltaTime;
			}
			else
			{
				// Turning the follow controller off stops it from overriding the orbit, and
				// resetting timeScale ends the 0.2 slow motion set on a crash.
				this.gameObject.transform.RotateAround(camControl.target.position, Vector3.up, Time.deltaTime * 30);
				if(camControl.enabled)
				{
					camControl.enabled = false;
				}
				if (Time.timeScale != 1)
				{
					Time.timeScale = 1;
				}
			}
		}
	}
	
	
	
}
