/*
 * Spins a coin in place and bobs it until the player touches it. On touch it plays the coin clip,
 * adds one coin through GameUI and runs FlyUp, which raises the coin 20 units with a quadratic
 * ease-in over 0.75 seconds and then destroys it. FlyUp sets movingUp first so that Update stops
 * overwriting the flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip coinClip;
    GameUI gameUI;

    private Vector3 startPosition;
    bool movingUp;

    private void Awake()
    {
        startPosition = transform.localPosition;
        gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
    }

    void Update()
    {
        if (!movingUp)
        {
            transform.RotateAround(Vector3.zero, Vector3.up, 75 * Time.deltaTime);
            // This overwrites the position RotateAround just set, so only its rotation remains;
            // the coin bobs 4 units above and below its start height.
            transform.localPosition = new Vector3(0, startPosition.y + 4 * Mathf.Sin(Time.time * 5), 0);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            audioSource.clip = coinClip;
            audioSource.Play();
            gameUI.AddCoin(1);
            StartCoroutine(FlyUp(0.75f));
        }
    }

    private IEnumerator FlyUp(float duration)
    {
        movingUp = true;
        Vector3 start = transform.position;
        Vector3 target = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z);
        for (float t = 0; t <= duration; t += Time.deltaTime)
        {
            transform.position = new Vector3(transform.position.x, EasingEquations.EaseInQuad(t, start.y, target.y - start.y, duration), transform.position.z);
            yield return null;
        }

        Destroy(gameObject, 0.1f);
    }
}
