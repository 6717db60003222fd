/*
 * Hides and disables whatever enters this trigger, plays an optional splash effect, then destroys
 * the entering object two seconds later.
 */
using UnityEngine;

public class BulletCatcher : MonoBehaviour {
    public ParticleSystem splashParticleSystem;

    void OnTriggerEnter(Collider other) {
        // Expects the entering object to have a child MeshRenderer and a Bullet component.
        other.gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;
        other.gameObject.GetComponent<Bullet>().enabled = false;
        if (splashParticleSystem != null) {
            splashParticleSystem.Play();
        }
        Destroy(other.gameObject, 2);
    }
}
