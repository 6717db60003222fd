/*
 * Pulses local scale from its start value to start plus scaleVector * range and back, at a pace
 * set by speed.
 */
using UnityEngine;

public class PingPongScale : MonoBehaviour
{
    public float speed = 0.3f;
    public float range = 0.1f;

    public Vector3 scaleVector = Vector3.one;
    Vector3 originalScale;

    void Start()
    {
        originalScale = transform.localScale;
    }

    void Update()
    {
        transform.localScale = originalScale + (scaleVector * Mathf.PingPong(Time.time * speed, range));
    }
}
