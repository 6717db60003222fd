/*
 * Makes a spike object rise and fall on a loop: one cycle starts in Awake and another every 2.5
 * seconds from Update. Each cycle rises in 0.2 s, holds 0.7 s and drops in 0.4 s.
 */
using UnityEngine;
using System.Collections;

public class MovingSpikes : MonoBehaviour {
    /// <summary>
    /// Static, so every MovingSpikes instance shares these local positions.
    /// </summary>
    static Vector3 upPosition;
    static Vector3 downPosition;
    float timer = 0f;

    private void Awake() {
        upPosition = new Vector3(0f, 16f, 0f);
        downPosition = new Vector3(0f, 7.5f, 0f);
        transform.localPosition = downPosition;
        StartCoroutine(MoveSpikes());
    }

    /// <summary>
    /// A cycle lasts about 1.3 s, so it ends well before the next one starts 2.5 s later.
    /// </summary>
    private void Update() {
        timer += Time.deltaTime;
        if (timer > 2.5f) {
            StartCoroutine(MoveSpikes());
            timer = 0f;
        }
    }

    private IEnumerator MoveSpikes() {
        float upDuration = 0.2f;
        float downDuration = 0.4f;

        for (float t = 0f; t <= upDuration; t += Time.deltaTime) {
            transform.localPosition = Vector3.Lerp(downPosition, upPosition, t/upDuration);
            yield return 0;
        }
        // The loop may stop just short of t = 1, so the end position is set exactly.
        transform.localPosition = upPosition;

        yield return new WaitForSeconds(0.7f);

        for (float t = 0f; t <= downDuration; t += Time.deltaTime) {
            transform.localPosition = Vector3.Lerp(upPosition, downPosition, t/downDuration);
            yield return 0;
        }
        transform.localPosition = downPosition;
    }
}
