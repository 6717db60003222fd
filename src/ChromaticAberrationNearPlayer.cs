/*
 * Raises the main camera's chromatic aberration as the tagged Player nears this object. Within 7
 * units it rises linearly from 0 at the edge to 50 at zero distance, so 3.5 units gives 25.
 * Farther away, the last value is kept.
 */
using UnityEngine;

public class ChromaticAberrationNearPlayer : MonoBehaviour
{
	//Settings
	float maxDistance = 7f;
	
	//Loose references
	UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration chromaticAberration;
	GameObject player;
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		chromaticAberration = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
	}
	
	void Update()
	{
		float currentDistance = Vector3.Distance(transform.position, player.transform.position);
		if (currentDistance < maxDistance) {
			chromaticAberration.chromaticAberration = Mathf.Lerp(0f, 50f, Mathf.Abs(currentDistance - maxDistance) / maxDistance);
		}
	}
}
