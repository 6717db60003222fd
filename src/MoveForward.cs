/*
 * Moves the camera on this object diagonally, along +x and +z together at 8 units per second,
 * while the vertical input axis is outside a ±0.1 dead zone.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
    private Camera mainCamera;
    private float speed = 8;
    
    void Awake() {
        // Needs a Camera on the same GameObject.
        mainCamera = GetComponent<Camera>();
        Debug.Log("Camera " + mainCamera);
    }
    
    private void Update() {
        if (Input.GetAxis("Vertical") > 0.1f) {
            mainCamera.transform.position += new Vector3(speed * Time.deltaTime, 0f, speed * Time.deltaTime);
        } else if (Input.GetAxis("Vertical") < -0.1f) {
            mainCamera.transform.position += new Vector3(-speed * Time.deltaTime, 0f, -speed * Time.deltaTime);
        }
    }
}
