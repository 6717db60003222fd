/*
 * Spawns one randomly chosen gift prefab 11 units above the origin, turned -30 degrees about y.
 */
using UnityEngine;

public class GiftSpawner : MonoBehaviour
{
	public GameObject[] giftPrefabs;

	// Use this for initialization
	void Start()
	{
		Instantiate(giftPrefabs[Random.Range(0, giftPrefabs.Length)], new Vector3(0.0f, 11.0f, 0.0f), Quaternion.Euler(new Vector3(0.0f, -30.0f, 0.0f)));
	}


}
