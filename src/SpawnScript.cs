/*
 * Spawns a random prefab from obj here at Start, then again after a random delay between spawnMin
 * and spawnMax seconds via Invoke.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {

public GameObject[] obj;

public float spawnMin = 1f;
public float spawnMax = 2f;

Transform orgPos;

	void Start () 
	{
		Spawn();
	}
	
	void Spawn()
	{
		Instantiate(obj[Random.Range(0,obj.GetLength(0))],transform.position,Quaternion.identity);
		Invoke("Spawn",Random.Range(spawnMin,spawnMax));
	}
}
