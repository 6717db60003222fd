/*
 * Fades the attached Image as pure white, with alpha following whiteIntensityCurve up to the time
 * of its last key. Then it clears the alpha and deactivates the object, so callers must activate
 * the object before calling Flash.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WhiteFlashEffect : MonoBehaviour {
	
	public AnimationCurve whiteIntensityCurve;
	
	public void Flash()
	{
		StartCoroutine(DoFlash());
	}
	
	IEnumerator DoFlash()
    {
		Image whiteImage = GetComponent<Image>();
		
		whiteImage.color = new Color(1f, 1f, 1f, 0f);
		
		//we sample the curve every frame for the length of the curve
		var t = 0f;
        while (t < whiteIntensityCurve.keys[whiteIntensityCurve.length-1].time) {
			whiteImage.color = new Color(1f, 1f, 1f, whiteIntensityCurve.Evaluate(t));
            yield return 0;
			t += Time.deltaTime;
        }
		
		whiteImage.color = new Color(1f, 1f, 1f, 0f);
		whiteImage.gameObject.SetActive(false);
	}
}
