// The start: plays the engine's part, with the scenes built as the editor holds them.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using MLAPI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

/// <summary>
/// Builds the menu and game scenes from code, then drives the frame loop from the command line and
/// prints what the player, camera and chunks do after each frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// The first argument picks the button: "join" joins, and anything else, or no argument at all,
    /// hosts. Each further argument is a string of key letters held together for one frame.
    /// Prepend("") adds an idle frame first, so the starting state is printed before any key is
    /// pressed.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.FirstOrDefault());
        // With the camera's 800 by 600 screen at 100 pixels a unit, (500, 400) lies one unit right
        // of and one unit above the camera: (500 - 400) / 100 = 1 and (400 - 300) / 100 = 1.
        Input.mousePosition = new Vector3(500, 400, 0);
        foreach (var keys in args.Skip(1).Prepend(""))
        {
            // Each character is parsed as a KeyCode name, so "WA" holds W and A. Enum.Parse is
            // case-sensitive, so a lowercase or unknown letter throws.
            var player = Frame(keys.Select(key => Enum.Parse<KeyCode>(key + "")).ToArray());
            Thread.Sleep(100);
            // The implicit bool on Object is a null check, so "no player" is printed when
            // FindObjectOfType found none.
            Console.WriteLine(player ? $"{keys}: player {player.transform.position}, legs {player.Legs.transform.rotation}, walking {player.LegsAnim.GetBool("IsWalking")}, aim {player.UpperBody.transform.up}, camera {Camera.main.transform.position}, chunks shown {Shown()}" : "no player");
        }
        Thread.Sleep(1500);
        Console.WriteLine($"chunks shown {Shown()}; the tiles at (1, 1):");
        // Takes the first active object tagged Chunk in scene order, which is the chunk at (1, 1)
        // in the order the tests expect from ChunkGen.
        var tiles = SceneManager.Objects.First(o => o.tag == "Chunk").GetComponent<Tilemap>();
        // Prints a 10 by 10 grid of that chunk's tiles, with y from 5 down to -4 and x from -4 to
        // 5. Each cell is the first letter of the tile's name (w, s or g), or '.' where no tile is
        // set.
        for (int y = 5; y > -5; y--)
        {
            Console.WriteLine(string.Concat(Enumerable.Range(-4, 10).Select(x => tiles.GetTile(new Vector3Int(x, y, 0))?.name[0] ?? '.')));
        }
    }

    /// <summary>
    /// FindGameObjectsWithTag skips inactive objects, so this counts only the chunks currently
    /// shown.
    /// </summary>
    public static int Shown() => GameObject.FindGameObjectsWithTag("Chunk").Length;

    /// <summary>
    /// Replaces the held keys, runs one frame of 0.1 seconds and returns the first Player in the
    /// scene, or null.
    /// </summary>
    public static Player Frame(params KeyCode[] keys)
    {
        Input.held = new(keys);
        SceneManager.Frame(0.1f);
        return GameObject.FindObjectOfType<Player>();
    }

    // Loads the menu, presses Host (or Join) and runs the game's first frame.
    public static void Start(string button)
    {
        // Scene 0 holds the menu and scene 1 the game.
        SceneManager.Scenes = Scenes();
        SceneManager.LoadScene(0);
        var menu = GameObject.FindObjectOfType<NetworkMenu>();
        if (button == "join")
        {
            menu.Client();
        }
        else
        {
            menu.HostServer();
        }
        Frame();
    }

    /// <summary>
    /// Creates prefabs outside the scene, so only their Instantiate copies enter
    /// SceneManager.Objects. References into a prefab, such as the camera's target and the Player's
    /// child fields, are remapped to the copy.
    /// </summary>
    static GameObject[][] Scenes()
    {
        var player = new GameObject();
        var script = player.AddComponent<Player>();
        player.AddComponent<ChunkLoader>();
        script.movementSpeed = 10;
        script.LegsAnim = (script.Legs = Child(player)).AddComponent<Animator>();
        script.UpperBodyAnim = (script.UpperBody = Child(player)).AddComponent<Animator>();
        var camera = Child(player);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().target = player.transform;

        var chunk = new GameObject { tag = "Chunk" };
        var terrain = chunk.AddComponent<PerlinNoiseGenerator>();
        terrain.Tilemap = chunk.AddComponent<Tilemap>();
        terrain.Scale = 0.7f;
        // Sets the generator's private fields by reflection: rows and columns get 10, and each
        // tile is named after its field, so the printed letters show which band a tile fell in.
        foreach (var field in new[] { "rows", "columns", "water", "sand", "grass" })
        {
            typeof(PerlinNoiseGenerator).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(terrain, field is "rows" or "columns" ? 10 : new Tile { name = field });
        }

        var menu = new GameObject();
        menu.AddComponent<NetworkMenu>();
        var game = new GameObject();
        game.AddComponent<NetworkManager>().PlayerPrefab = player;
        game.AddComponent<NetworkSpawner>();
        var world = game.AddComponent<ChunkGen>();
        world.rows = world.columns = 10;
        world.Chunk = chunk;
        return new[] { new[] { menu }, new[] { game } };
    }

    static GameObject Child(GameObject parent)
    {
        var child = new GameObject();
        child.transform.SetParent(parent.transform);
        return child;
    }
}
