/*
 * Builds a cloud from a random number of cube copies placed as children of this object. Awake
 * draws the cube count from cloudComposition, whose values run from 1 to 4; Start then gives each
 * cube a random size and position.
 */
using UnityEngine;

public class CloudCreator : MonoBehaviour
{
	const int smallCloud = 1;
	const int mediumCloud = 2;
	const int largeCloud = 3;
	const int extremeCloud = 4;

	private static RDSObject<int>[] cloudComposition = new RDSObject<int>[]{ 
		new RDSObject<int>(10, smallCloud),
		new RDSObject<int>(20, mediumCloud),
		new RDSObject<int>(40, largeCloud),
		new RDSObject<int>(10, extremeCloud)
	};
	
    int cloudCubeCount;
    public GameObject cloudCubePrefab;
	
	void Awake()
    {
        cloudCubeCount = RDSObject<int>.GetRandom(cloudComposition);
    }
	
    void Start()
    {
        for (var i = 0; i < cloudCubeCount; i++) {
            GameObject cloudCube = Instantiate (cloudCubePrefab);
            // The parent is set first, so the scale and position below are relative to this
            // object: 1.5 to 4 wide and deep, 0.5 to 2 tall, within ±2 sideways and 0.1 to 0.9 up.
            cloudCube.transform.parent = this.gameObject.transform;
            cloudCube.transform.localScale = new Vector3(Random.Range (1.5f, 4f), Random.Range (0.5f, 2f), Random.Range (1.5f, 4f));
            cloudCube.transform.localPosition = new Vector3(Random.Range(-2f, 2f), Random.Range(0.1f, 0.9f), Random.Range(-2f, 2f));
        }
    }
}
