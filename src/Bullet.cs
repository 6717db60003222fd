/*
 * Moves the object forward along its local z axis at speed units per second.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	private float speed = 10.0f; // X Units per Second
	
	void FixedUpdate ()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
