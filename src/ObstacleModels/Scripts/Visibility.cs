/*
 * Casts rays up to 10 units from the outside camera's target toward that camera while it is
 * active. It turns off the renderer of each object the rays hit, along with this object's renderer
 * and, when present, its first child's renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Visibility : MonoBehaviour 
{
	private FenneVelGame GS;
	
	public List<GameObject> objects;
	// Use this for initialization
	void Start ()
	{
		GS = FenneVelGame.Instance;
		objects = new List<GameObject>();
	}
	
	void Update () 
	{
	}	
	
	void SwitchVisible()
	{
		// Unity's object truth test also rejects an unassigned or destroyed camera.
		if (GS.cameraOutside && GS.cameraOutside.activeSelf)
		{
			RaycastHit[] hits;

			Vector3 dir = GS.cameraOutside.transform.position - GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position; 
			hits = Physics.RaycastAll(GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position, dir, 10);
			Debug.DrawRay(GS.cameraOutside.GetComponent<EVP.VehicleCameraController>().target.position, dir); 
        	
			foreach(RaycastHit hit in hits)
			{
				hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = false;
				this.gameObject.GetComponent<MeshRenderer>().enabled = false;
				
				// Only the first child is toggled; deeper or later children keep their state.
				if (this.gameObject.transform.childCount > 0)
				{
					this.gameObject.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				}
				else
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
}
