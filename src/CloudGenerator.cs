/*
 * Spawns a fixed pool of cloud copies around the player at start, then on every physics step moves
 * any cloud that has fallen more than 15 units behind the player in z to a random spot near a step
 * further along the CubeHolder's queue. Clouds are reused rather than destroyed, so the list never
 * grows past cloudCount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    List<GameObject> clouds;
    float cloudCount = 10;

    public GameObject cloud;
    CubeHolder cubeHolder;

    Transform player;

    void Start()
    {
        clouds = new List<GameObject>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        cubeHolder = GameObject.Find("BoardCreator").GetComponent<CubeHolder>();

        for (int i = 0; i < cloudCount; i++)
        {
            clouds.Add(Instantiate(cloud, new Vector3(player.position.x + Random.Range(-20f, 30f), -5, player.position.z + Random.Range(-14f, 25f)), Quaternion.identity) as GameObject);
        }
    }

    private void FixedUpdate()
    {
        foreach (GameObject item in clouds)
        {
            if (item.transform.position.z < player.position.z - 15)
            {
                // ElementAt(12) takes the thirteenth queued step, so StepQueue must hold at least
                // 13 entries by the time a cloud falls behind, or this throws.
                MoveCloud(item, cubeHolder.StepQueue.ElementAt(12).transform);
            }
        }
    }

    private void MoveCloud(GameObject cloud, Transform nextTransform)
    {
        cloud.transform.position = new Vector3(nextTransform.position.x + Random.Range(-5f, 20f), -5, nextTransform.position.z + Random.Range(0f, 15f));
    }
}
