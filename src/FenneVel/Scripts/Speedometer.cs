/*
 * Turns a speed value into a needle angle, reached through the static Instance set in Awake.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour {

	public static Speedometer Instance;
	
	public Transform speedometerSprite;
	
	public int maxSpeed;
	private float oneDegree;
	
	public int fullAngle;
	public int startAngle;

	public float fakeFactor;
	
	private Vector3 speedometerRotation;
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// The float cast avoids integer division: maxSpeed 180 with fullAngle 240 gives 0.75.
		oneDegree = (float)maxSpeed / fullAngle;
	}
	
	public void UpdateSpeedometer(float value)
	{
		// Both branches give -|value|·oneDegree·fakeFactor − startAngle, so the needle turns the
		// same way for negative speed.
		if (value < 0)
		{
			speedometerRotation.z = (oneDegree*value*fakeFactor) - startAngle;
		}
		else
		{
			speedometerRotation.z = (-oneDegree*value*fakeFactor) - startAngle;
		}	    
		
		speedometerSprite.localRotation = Quaternion.Euler(speedometerRotation);
	}
}
