/*
 * Paints a rows-by-columns patch of a tilemap with water, sand or grass chosen by Perlin noise,
 * sampled at an offset set by this object's position; the fill runs asynchronously, pausing
 * briefly between rows.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Threading.Tasks;

public class PerlinNoiseGenerator : MonoBehaviour
{
    [SerializeField] private int rows;
    [SerializeField] private int columns;

    public Tilemap Tilemap;

    [SerializeField] private Tile water;
    [SerializeField] private Tile sand;
    [SerializeField] private Tile grass;

    public float Scale;

    float noise;
    void Start()
    {
        Generator();
    }

    async void Generator()
    {
        for (int row = 0; row < rows; row++)
        {
            // Waiting 10 ms per row spreads the fill over many frames instead of stalling one.
            await Task.Delay(10);
            for (int column = 0; column < columns; column++)
            {
                // Shifting by -100 times the position makes generators at different places sample
                // different noise; Scale sets feature size, with smaller values giving larger
                // patches.
                noise = Mathf.PerlinNoise((row + transform.position.x * -100) * Scale, ((column + transform.position.y * -100) * Scale));
                
                // Bands are below 0.2 water, 0.2–0.4 sand and above 0.4 grass; a value exactly on
                // 0.2, 0.3, 0.4 or 0.5 matches no branch, so that cell is left unchanged.
                if(noise < 0.2f){
                    // Cells are mirrored and centred: with rows 10, row 0 lands at x 5 and row 9
                    // at x -4.
                    Tilemap.SetTile(new Vector3Int(-row + rows/2, -column + columns/2, 0), water);
                }
                if (noise > 0.2f && noise < 0.3f){
                    Tilemap.SetTile(new Vector3Int(-row + rows / 2, -column + columns / 2, 0), sand);
                }
                if (noise > 0.3f && noise < 0.4f){
                    Tilemap.SetTile(new Vector3Int(-row + rows / 2, -column + columns / 2, 0), sand);
                }
                if (noise > 0.4f && noise < 0.5f){
                    Tilemap.SetTile(new Vector3Int(-row + rows / 2, -column + columns / 2, 0), grass);
                }
                if(noise > 0.5f){
                    Tilemap.SetTile(new Vector3Int(-row + rows / 2, -column + columns / 2, 0), grass);
                }
            }
        }
    }
}
