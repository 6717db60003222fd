/*
 * Spins the object by rotationVector * speed degrees every frame.
 */
using UnityEngine;

public class AlwaysRotate : MonoBehaviour
{
	public Vector3 rotationVector;
	public float speed;

	void Start()
	{
	
	}
	
	void Update()
	{
		this.transform.Rotate(rotationVector * speed);
	}
}
