// Stand-in for Unity's tilemaps; tiles are set from the thread pool.
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps;

public class Tile : Object { }

public class Tilemap : Component
{
    readonly ConcurrentDictionary<Vector3Int, Tile> tiles = new();

    /// <summary>
    /// Any thread may call this here; Unity's Tilemap allows only the main thread.
    /// </summary>
    public void SetTile(Vector3Int position, Tile tile) => tiles[position] = tile;

    public Tile GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);
}
