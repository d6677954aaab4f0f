/*
 * Fills a grid with copies of the Chunk prefab, one per whole-number position, when the scene
 * starts.
 */
using UnityEngine;

public class ChunkGen : MonoBehaviour
{
    public int rows;
    public int columns;
    public GameObject Chunk;

    void Start()
    {
        Generator();
    }

    void Generator()
    {
        // Indexes start at 1, so rows 5 and columns 4 give 4 by 3 copies, at x 1–4 and y 1–3.
        for (int row = 1; row < rows; row++)
        {
            for (int column = 1; column < columns; column++)
            {
                Instantiate(Chunk, new Vector2(row, column), Quaternion.identity);
            }
        }
    }
}
