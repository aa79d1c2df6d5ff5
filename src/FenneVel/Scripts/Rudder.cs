/*
 * Rotates the steering-wheel sprite toward twice the negated steer angle of the car's first wheel,
 * easing by smooth times frame time.
 */
using UnityEngine;

public class Rudder : MonoBehaviour {

	public UI2DSprite rudder;
	
	public float smooth;

	private FenneVelGame GS;
	
	void Start () 
	{
		GS = FenneVelGame.Instance;
	}
	
	void Update () 
	{
		if (GS.player.activeSelf)
		{	
			Quaternion newRotation = Quaternion.Euler (0, 0, -2*GS.carController.wheelData[0].steerAngle);
	        rudder.transform.rotation = Quaternion.Slerp (transform.rotation, newRotation, Time.deltaTime * smooth);
		}
	}
}
