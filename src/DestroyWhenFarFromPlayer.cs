/*
 * Finds the Player-tagged object once at Start. On each physics step, it destroys this object once
 * it is more than maxDistance away from a living player. While the player is dead it keeps the
 * object.
 */
using UnityEngine;

public class DestroyWhenFarFromPlayer : MonoBehaviour
{
	private PlayerController playerController;

	private GameObject player;

	public float maxDistance = 100;

	private void Start()
	{
		this.player = GameObject.FindWithTag("Player");
		this.playerController = this.player.GetComponent<PlayerController>();
	}

	private void FixedUpdate()
	{
		if (this.player == null)
		{
			Debug.Log("Player not found");
			return;
		}
		if (Vector3.Distance(this.player.transform.position, this.transform.position) > this.maxDistance
			&& this.playerController != null
			&& this.playerController.IsAlive)
		{
			Debug.Log("Destroying " + this.gameObject.name);
			Destroy(this.gameObject);
		}

	}
}
