/*
 * Bump drops the object one unit and brings it back up over bumpDuration seconds, running as a
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class Bumpable : MonoBehaviour
{
	float bumpDuration = 0.2f;

	IEnumerator DoBump()
	{
		var originalPosition = transform.position;
		var lowestPosition = transform.position + new Vector3(0f, -1f, 0f);
		var t = 0f;
		while (t <= bumpDuration) {
			if (t <= bumpDuration/2) {
				transform.position = Vector3.Lerp(originalPosition, lowestPosition, t / bumpDuration);
			} else {
				transform.position = Vector3.Lerp(lowestPosition, originalPosition, t / bumpDuration);
			}
	        yield return 0;
			t += Time.deltaTime;
		}
		// Snaps back exactly to the start, since the last frame's lerp can stop short of it.
		this.transform.position = originalPosition;
	}

	public void Bump()
	{
		StartCoroutine(DoBump());
	}
}
