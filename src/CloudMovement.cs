/*
 * Drifts the object each frame toward +x and -z at one unit per second on each axis.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    float speed = 1;

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(Time.deltaTime * speed, 0, -Time.deltaTime * speed);
    }
}
