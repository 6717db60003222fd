/*
 * When a living player enters, it spawns the water splash at this tile's x and z, then runs the
 * base handler that kills them.
 */
using UnityEngine;

public class AirholeEnemyTileController : EnemyTileController {
	public GameObject waterSplash;

	protected override void OnPlayerEnter(PlayerController player)
	{
		if (player.IsAlive)
		{
			Instantiate(this.waterSplash,
				new Vector3(this.transform.position.x, 0.8f, this.transform.position.z),
				Quaternion.Euler(new Vector3(270f, 0f, 0f))
			);
			base.OnPlayerEnter(player);
		}
	}
}
