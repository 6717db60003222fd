/*
 * Recycles a falling pixel. It starts at a random point with a random colour, and whenever its y
 * drops below 17 it jumps back to a new random point between heights 40 and 65 with a new colour.
 */
using UnityEngine;

public class PixelFallReset : MonoBehaviour {
    private MeshRenderer meshRenderer;

    void Start() {
        meshRenderer = GetComponent<MeshRenderer>();
        transform.position = GetRandomStartPosition();
        meshRenderer.material.color = GetRandomColor();
    }

    void Update() {
        if (transform.position.y < 17f) {
            transform.position = GetRandomStartPosition();
            meshRenderer.material.color = GetRandomColor();
        }
    }

    Vector3 GetRandomStartPosition() {
        return new Vector3(Random.Range(1f, 3f), Random.Range(40f, 65f), Random.Range(-1f, 3f));
    }

    Color GetRandomColor() {
        return new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }
}
