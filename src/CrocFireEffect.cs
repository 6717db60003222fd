/*
 * Plays the fire particle system first after five seconds, then again after a random gap of one to
 * five seconds each time.
 */
using UnityEngine;

public class CrocFireEffect : MonoBehaviour
{
	public ParticleSystem fireParticleSystem;
	
	private float breathTimer = 0.0f;
	private float nextFireBreath = 5.0f;

	void Update ()
	{		
		breathTimer += Time.deltaTime;
		
		if (breathTimer >= nextFireBreath) {
			breathTimer = 0.0f;
			nextFireBreath = UnityEngine.Random.Range(1f, 5f);
			fireParticleSystem.Play();
		}
	}
}
