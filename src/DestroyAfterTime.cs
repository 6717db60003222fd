/*
 * Destroys its object destroyTime seconds after Start; zero or less keeps it.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float destroyTime;

	private void Start()
	{
		if (this.destroyTime > 0.0f)
		{
			Destroy(gameObject, this.destroyTime);
		}
	}
}
