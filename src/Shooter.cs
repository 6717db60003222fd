/*
 * Spawns a bullet every 3 seconds at height 2, parented to this object. timePassed starts at 6, so
 * the first shot fires on the first frame.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {

    private float timePassed = 6f;
    private float delay = 3f;
    public GameObject BulletPrefab;
	
    // Update is called once per frame
    void Update () {
        timePassed += Time.deltaTime;
        if (timePassed >= delay) {
            timePassed = 0f;
            GameObject bullet = Instantiate(BulletPrefab, new Vector3(transform.position.x, 2f, transform.position.z), transform.rotation) as GameObject;
            bullet.transform.parent = transform;
        }
    }
}
