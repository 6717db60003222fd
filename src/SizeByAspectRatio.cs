using UnityEngine;

public class SizeByAspectRatio : MonoBehaviour {
    
    /// <summary>
    /// Rechecked every frame, so resizing the window is picked up. Aspect is width over height; for
    /// example, a portrait 0.75 gets size 10, and anything under 0.6 gets 15.
    /// </summary>
    private void Update() {
        if (Camera.main.aspect >= 1.7f) {
            // 16:9
            Camera.main.orthographicSize = 8f;
        } else if (Camera.main.aspect >= 1.4f) {
            // 3:2
            Camera.main.orthographicSize = 9f;
        } else if (Camera.main.aspect >= 1.3f) {
            // 4:3
            Camera.main.orthographicSize = 8f;
        } else if (Camera.main.aspect >= 0.7f) {
            Camera.main.orthographicSize = 10f;
        } else if (Camera.main.aspect >= 0.6f) {
            Camera.main.orthographicSize = 13;
        } else {
            Camera.main.orthographicSize = 15;
        }
    }
}
