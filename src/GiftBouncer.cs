/*
 * Makes a gift object hop and spin every 5 seconds until BlowUp is called. It then grows along the
 * animation curve for 2 seconds, plays the scene's coin particle system and destroys itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GiftBouncer : MonoBehaviour
{
	private float bounceTreshold = 5.0f;

	private float bounceCounter;

	private float maxBlowupTime = 2.0f;
	private float blowUpTimer = 0.0f;
	private bool isBlowingUp = false;

	public AnimationCurve blowupAnimationCurve;

	private Vector3 startScale;

	private Rigidbody rigidBody;

	private void Start()
	{
		if (this.gameObject.tag != "Gift")
		{
			// GiftUI finds the gift by this tag, so a missing tag fails early here.
			throw new ApplicationException("Gifts must have 'Gift' tag");
		}
		this.rigidBody = this.gameObject.GetComponent<Rigidbody>();
		this.startScale = this.transform.localScale;
	}

	private void Update()
	{
		if (this.isBlowingUp)
		{
			// The curve is sampled on a 0-to-1 fraction of the blow-up time and added to the
			// original scale, so a curve value of 0.5 gives 1.5 times the starting size.
			float timing = this.blowupAnimationCurve.Evaluate(this.blowUpTimer / this.maxBlowupTime);
			this.transform.localScale = this.startScale * (1.0f + timing);

			this.blowUpTimer += Time.deltaTime;
			if (this.blowUpTimer >= this.maxBlowupTime)
			{
				this.isBlowingUp = false;

				GameObject coinsGO = GameObject.Find("CoinsParticleSystem");
				// Detaching the particle system means destroying the gift does not take it down as
				// well.
				coinsGO.transform.SetParent(null);
				coinsGO.transform.localScale = Vector3.one;
				ParticleSystem coinsParticleSystem = coinsGO.GetComponent<ParticleSystem>();
				if (coinsParticleSystem != null)
				{
					coinsParticleSystem.Play();
					Destroy(this.gameObject, 0.2f);
				}
			}
		}
		else
		{
			this.bounceCounter += Time.deltaTime;

			//bounce <3
			if (this.bounceCounter > this.bounceTreshold)
			{
				this.bounceCounter = 0;
				this.rigidBody.AddForce(Vector3.up * Random.Range(1200.0f, 2000.0f));
				// The torque spins the gift about y, with a random direction and a magnitude
				// between 80 and 120.
				this.rigidBody.AddTorque(new Vector3(0.0f, (Random.Range(0.0f, 1.0f) > 0.5 ? 1 : -1) * Random.Range(80.0f, 120.0f), 0.0f));
			}
		}
	}

	public void BlowUp()
	{
		this.isBlowingUp = true;
	}
}
