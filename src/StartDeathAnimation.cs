/*
 * Gives every direct child cube a random colour and the same splatter point; each child needs a
 * CubeColor.
 */
using UnityEngine;

public class StartDeathAnimation : MonoBehaviour {
    public void Init(Vector3 splatterDirection) {
        foreach (Transform cube in transform) {
            cube.GetComponent<CubeColor>().Init(new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f)), splatterDirection);
        }
    }
}
