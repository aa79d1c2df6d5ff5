// Stand-in for Edy's Vehicle Physics (EVP): not EVP, only the members FenneVel's scripts call.
// No vehicle physics or mesh deformation: the values are plain fields that the host and the scripts set.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float speed;
		public float maxSpeedForward;
		public WheelData[] wheelData = { new WheelData(), new WheelData() };	// the front wheels
	}

	public class WheelData
	{
		public float steerAngle;
	}

	public class VehicleDamage : MonoBehaviour
	{
		public float damageRadius;
		public float multiplier;
		public float nodeDamageRadius;
		public float maxNodeRotation;
		public float nodeRotationRate;
		public bool m_impacting;

		public void SendDamage()
		{
			Debug.Log(name + ": damage sent");
		}
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
	}
}
