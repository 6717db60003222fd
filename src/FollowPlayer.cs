/*
 * Each frame it pulls this object toward the player's position plus offset, covering 10% of the
 * gap on each axis that is not ignored.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    float lerpFactor = 0.1f;
    GameObject player;
    public Vector3 offset;
    public bool ignoreX;
    public bool ignoreY;
    public bool ignoreZ;
    // Use this for initialization
    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (player != null)
        {
            // Each axis interpolates from Camera.main's current coordinate, not this transform's.
            // A camera at x 0 with a target at 10 moves to 1.
            this.transform.position = new Vector3(
                ignoreX
                    ? this.transform.position.x
                    : Mathf.Lerp(Camera.main.transform.position.x, player.transform.position.x + offset.x, this.lerpFactor),
                ignoreY
                    ? this.transform.position.y
                    : Mathf.Lerp(Camera.main.transform.position.y, player.transform.position.y + offset.y, this.lerpFactor),
                ignoreZ
                    ? this.transform.position.z
                    : Mathf.Lerp(Camera.main.transform.position.z, player.transform.position.z + offset.z, this.lerpFactor)
            );
        }
        else
        {
            Debug.Log("Player null");
            // Keeps searching every frame until a Player-tagged object appears.
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }
}
