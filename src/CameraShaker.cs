/*
 * ShakeFor sets a countdown in seconds. While the countdown is positive, LateUpdate moves the
 * camera by a random offset of up to 0.35 units each frame.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
	Camera mainCamera;
    float shake;
    float shakeAmount = 0.35f;
    float decreaseFactor = 1.0f;
	
	public void ShakeFor(float time)
	{
		shake = time;
	}
	
	void Start()
	{
		mainCamera = GetComponent<Camera>();
	}
	
    void LateUpdate()
    {
        if (shake > 0)
        {
			Vector3 shakeVector = UnityEngine.Random.insideUnitSphere * shakeAmount;
			mainCamera.transform.Translate(shakeVector);
            shake -= Time.deltaTime * decreaseFactor;
        }
    }
}
