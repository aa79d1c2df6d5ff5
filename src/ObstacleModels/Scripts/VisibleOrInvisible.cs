/*
 * Each frame, while the outside camera is active, it hides this obstacle if a 10-unit ray from the
 * camera's target toward the camera hits it. It shows the obstacle again once the ray no longer
 * hits it, toggling only this object and its first child.
 */
using UnityEngine;

public class VisibleOrInvisible : MonoBehaviour 
{
	private FenneVelGame GS;

	public bool needToHide = true;
	
	// Use this for initialization
	void Start ()
	{
		GS = FenneVelGame.Instance;
	}

	void Update () 
	{
		SwitchVisible();
	}	
	
	void SwitchVisible()
	{
		if (GS.cameraOutside && GS.cameraOutside.activeSelf)
		{
			RaycastHit[] hits;

			Vector3 dir = GS.cameraOutside.transform.position - GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position; 
			hits = Physics.RaycastAll(GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position, dir, 10);
			Debug.DrawRay(GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position, dir); 
        	
			// Reset each frame so the flag reflects only the current rays; a hit on this object
			// means hide.
			needToHide = false;
			foreach(RaycastHit hit in hits)
			{
				if (hit.collider.gameObject == this.gameObject)
				{
					needToHide = true;
				}
			}
			
			// A disabled renderer is not drawn, so isVisible reads false after hiding, which lets
			// the show branch re-enable it once the ray clears.
			if (this.GetComponent<MeshRenderer>().isVisible && needToHide)
			{
				this.gameObject.GetComponent<MeshRenderer>().enabled = false;
				
				if (this.gameObject.transform.childCount > 0)
				{
					this.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else if (!this.GetComponent<MeshRenderer>().isVisible && !needToHide)
			{
				this.gameObject.GetComponent<MeshRenderer>().enabled = true;
				
				if (this.gameObject.transform.childCount > 0)
				{
					this.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
				}
			}
		}
		
	}

	
}
