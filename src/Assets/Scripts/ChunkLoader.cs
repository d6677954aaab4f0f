/*
 * Turns tagged chunks on or off by their distance from this object, so only nearby chunks stay
 * active.
 */
using UnityEngine;
using System.Threading.Tasks;

public class ChunkLoader : MonoBehaviour
{
    GameObject[] Chunks;
    GameObject Chunk;
    public float Distance;

    void FixedUpdate()
    {
        // The lookup runs once, on the first physics step, and the cached array keeps references
        // to chunks it later deactivates.
        Chunks ??= GameObject.FindGameObjectsWithTag("Chunk");
        Loader();
    }

    async void Loader()
    {
        // Each physics step starts a new pass, and each pass waits about a second before running,
        // so the checks trail movement by that second.
        await Task.Delay(1000);
        foreach (GameObject chunk in Chunks)
        {
            Distance = Vector3.Distance(transform.position, chunk.transform.position);
            if (Distance > 10)
            {
                chunk.SetActive(false);
            }
            else
            {
                chunk.SetActive(true);
            }
        }
    }
}
