/*
 * Swings the object's local rotation forever between its starting rotation and the Euler angles in
 * rotationTarget. Each leg lasts about time seconds and uses Quaternion.Lerp.
 */
using System.Collections;
using UnityEngine;

public class PingPongRotation : MonoBehaviour
{
	public Vector3 rotationTarget;
	public float time;

	IEnumerator Start()
	{
		// The target is converted once at start, so later changes to rotationTarget have no
		// effect.
		var endRotation = Quaternion.Euler(rotationTarget);
		var rotationStart = transform.localRotation;
		while (true)
		{
			yield return StartCoroutine(RotateObject(transform, rotationStart, endRotation, time));
			yield return StartCoroutine(RotateObject(transform, endRotation, rotationStart, time));
		}
	}

	IEnumerator RotateObject(Transform thisTransform, Quaternion startRotation, Quaternion endRotation, float time)
	{
		var i = 0.0f;
		var rate = 1.0f / time;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			thisTransform.localRotation = Quaternion.Lerp(startRotation, endRotation, i);
			yield return null;
		}
	}
}
