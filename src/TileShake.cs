using UnityEngine;

public class TileShake : MonoBehaviour
{
    private Vector3 originalPosition; // This is the position of the tile regardless if we're shaking it or not.
    private TileFallDown fallDownScript;

    // These next few esentially do the same thing, the difference is that they're specific to how
    // long it takes for the tile that the player is on to fall down
    private bool playerIsOn;
    private bool isActivated;
    private float timeSinceFirstStep;
    private float timeToShake;
    private float timeToFall;

    public bool CanVisuallyShake = true;
    private float timeRandomizer; // Ensures that all the tiles don't shake exactly the same

    private void Start()
    {
        timeRandomizer = Random.Range(0f, Mathf.PI);
        originalPosition = transform.position;

        fallDownScript = gameObject.GetComponent<TileFallDown>();

        // This is the time it takes for the shaking effect to start.
        // It has to start, pause for a little bit, and then shake as to provide
        // a warning noise that the tile is going to fall down.
        timeToShake = 0.3f;

        // This is the time it takes for the tile to fall
        timeToFall = 1f;
    }

    private void Update()
    {
        // Only want to shake ones that were activated by the player standing on them
        if (isActivated)
        {
            timeSinceFirstStep += Time.deltaTime;

            // See if the tile has fallen, if it has then stop shaking it.
            // The falling will be handled by the TileFallDown script
            if (timeSinceFirstStep >= timeToFall)
            {
                transform.position = originalPosition;

                if (fallDownScript != null)
                {
                    fallDownScript.StartFalling();
                    isActivated = false;
                    if (playerIsOn)
                    {
                        GameObject.FindWithTag("Player").GetComponent<PlayerController>().Die(gameObject);
                    }
                }
            }
            // The tile is still standing, so keep shaking it
            else if (timeSinceFirstStep > timeToShake && CanVisuallyShake)
            {
                // The offset will change depending on how close we are to falling as well as whether
                // the player is standing on it in the first place
                float offsetIntensity = 0f;
                if (playerIsOn)
                {
                    offsetIntensity = Mathf.Lerp(.5f, 1f, (timeSinceFirstStep - timeToShake) / (timeToFall - timeToShake));
                }
                else
                {
                    offsetIntensity = Mathf.Lerp(.1f, .4f, (timeSinceFirstStep - timeToShake) / (timeToFall - timeToShake));
                }

                transform.position = originalPosition + new Vector3(
                    Mathf.Sin((Time.time + timeRandomizer) * 60) * offsetIntensity * 0.06f,
                    Mathf.Sin((Time.time + timeRandomizer) * 90) * offsetIntensity * 0.04f,
                    Mathf.Sin((Time.time + timeRandomizer) * 50) * offsetIntensity * 0.06f);
            }
        }
    }

    public void ActivateWithoutPlayerJump()
    {
        isActivated = true;
    }

    public void PlayerJumpedOn()
    {
        isActivated = true;
        playerIsOn = true;
    }

    public void PlayerJumpedOff()
    {
        playerIsOn = false;
    }
}
