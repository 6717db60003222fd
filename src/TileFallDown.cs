using UnityEngine;

public class TileFallDown : MonoBehaviour {
    private bool isFalling = false;
    private float fallSpeed = -8;
    
    // Tile will start falling when called
    public void StartFalling() {
        isFalling = true;
    }

    // Tile moves down and will be destroyed
    void Update() {
        if (!isFalling) {
            return;
        }
        if (transform.position.y > -20) {
            transform.Translate(new Vector3(0, fallSpeed * Time.deltaTime, 0));
        } else {
            Destroy(gameObject);
        }
    }
}
