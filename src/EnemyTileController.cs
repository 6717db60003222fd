using UnityEngine;

/**
 * Simple enemy tile controller - kill the player
 **/
public class EnemyTileController : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			this.OnPlayerEnter(other.GetComponent<PlayerController>());
		}
	}

	protected virtual void OnPlayerEnter(PlayerController player)
	{
		player.Die(this.gameObject);
	}
}
