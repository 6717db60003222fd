/*
 * Animates the object to a new scale while moving it to the fixed world point (0, 1, -4.5) over
 * 0.1 seconds. Morph stops any running animation before starting a new one. StopMorphing cancels
 * mid-way and leaves scale and position wherever they were.
 */
using System.Collections;
using UnityEngine;

public class SelectMorphable : MonoBehaviour
{
	Coroutine coroutine;
	
	public void Morph(Vector3 startScale, Vector3 endScale)
    {
        StopMorphing();
        coroutine = StartCoroutine(LocalMorph(startScale, endScale));
    }
	
	public void StopMorphing()
    {
        if (coroutine != null) {
	        StopCoroutine(coroutine);
            coroutine = null;
        }
	}
	
    IEnumerator LocalMorph(Vector3 startScale, Vector3 endScale)
    {
		var duration = 0.1f;
		var startPosition = this.transform.position;
		var endPosition = new Vector3(0.0f, 1.0f, -4.5f);
		var t = 0f;
		while (t < duration) {
			transform.localScale = Vector3.Lerp(startScale, endScale, t / duration);
			transform.position = Vector3.Lerp(startPosition, endPosition, t / duration);
			yield return 0;
			t += Time.deltaTime;
		}
		
		transform.position = endPosition;
		transform.localScale = endScale;
        coroutine = null;
	}
}
