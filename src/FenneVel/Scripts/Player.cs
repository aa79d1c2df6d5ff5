/*
 * Reacts to the first collision with an object tagged Wall. It scales the vehicle damage settings
 * by current speed over top forward speed, then starts the crash sequence: outside camera, slow
 * motion, and hidden speedometer and controls. isDone limits this to one crash.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public EVP.VehicleDamage damageScript;
	public FenneVelGame GS;
	
	public bool isDone;
	
	// Use this for initialization
	void Start () 
	{
		damageScript = GetComponent<EVP.VehicleDamage>();
		GS = FenneVelGame.Instance;
	}
	
	void OnCollisionEnter(Collision col)
	{			
		if(col.gameObject.tag == "Wall" && !isDone)
		{
		  	float velocity = GS.carController.speed / GS.carController.maxSpeedForward;
			
			damageScript.SendDamage();
			damageScript.damageRadius  *= velocity;
			damageScript.multiplier = velocity;
			damageScript.nodeDamageRadius *= velocity;
			damageScript.maxNodeRotation *= velocity;
			damageScript.nodeRotationRate *= velocity;
			
			damageScript.m_impacting = true;

			GS.SwitchCamera();
			GS.SlowMo();
			GS.speedometer.SetActive(false);
			
			FenneVelSelect.Instance.CloseControls();
			
			isDone = true;
		
		}
	}
}
