/*
 * Moves the object back and forth forever between its starting local position and pointB, each leg
 * taking about time seconds. Start runs as a coroutine and waits for each leg in turn.
 */
using System.Collections;
using UnityEngine;

public class PingPongMove : MonoBehaviour
{
	public Vector3 pointB;
	public float time;

	IEnumerator Start()
	{
		var pointA = transform.localPosition;
		while (true)
		{
			yield return StartCoroutine(MoveObject(transform, pointA, pointB, time));
			yield return StartCoroutine(MoveObject(transform, pointB, pointA, time));
		}
	}

	IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		var i = 0.0f;
		var rate = 1.0f / time;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
}
