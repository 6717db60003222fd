/*
 * Init tints a debris cube and pushes it away from the killer's position with a random integer
 * force from 150 to 249.
 */
using UnityEngine;

public class CubeColor : MonoBehaviour
{
    public Color color;
    public Renderer meshRenderer;
    public Rigidbody rigidBody;

    // Use this for initialization
    void Start()
    {
    }

    public void Init(Color color, Vector3 killerPosition)
    {
        meshRenderer.material.color = color;
        Vector3 direction = Vector3.Normalize(transform.position - killerPosition);
        rigidBody.AddForce(direction * Random.Range(150, 250));
    }
}
