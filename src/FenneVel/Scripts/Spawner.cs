/*
 * Places five random barrier prefabs at z = step through 5*step, each in lane x = -3, 0 or 3,
 * keeping the prefab's own height.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject[] barrierPrefabs;
	public int step;
	
	// Use this for initialization
	void Start () 
	{
	    for (int i = 1; i < 6; i++ )
		{
			int side = Random.Range(-1, 2) * 3;
			int zPos = i * step;
			
			int random = Random.Range(0, barrierPrefabs.Length);
			
			Instantiate(barrierPrefabs[random], new Vector3(side, barrierPrefabs[random].transform.position.y, zPos), Quaternion.identity); 
		}
	}
}
