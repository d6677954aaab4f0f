/*
 * Drives the game through Program's Start and Frame, where each test loads the menu, presses Host
 * or Join, then holds keys or sets the mouse for a few frames. The tests check the menu's
 * hand-off, the player's walking and aiming, the camera, the chunk grid, the chunk terrain and the
 * hiding of far chunks. Chunk tiles and chunk visibility are read only after a sleep, since they
 * settle outside the frame loop.
 */
using System.Linq;
using System.Threading;
using MLAPI;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using static Program;

// One class: the tests share static state, so they run one at a time.
public class GameTests
{
    [Theory]
    [InlineData("host", 0)]
    [InlineData("join", 1)]
    public void MenuLoadsTheGameWhoseSpawnerHostsOrJoins(string button, int connection)
    {
        Start(button);
        var player = Frame();
        // Expects Connection to be saved as 0 for host and 1 for join, IsClient to be set either
        // way, and the menu to be gone once the game scene replaced it.
        Assert.Equal((connection, true, false), (PlayerPrefs.GetInt("Connection"), NetworkManager.Singleton.IsClient, (bool)Object.FindObjectOfType<NetworkMenu>()));
        // Only the host spawns a player, at the origin, that it owns. A client reaches no host and
        // finds no player.
        Assert.Equal(connection == 0, player && player.IsOwner && player.transform.position == new Vector3(0, 0, 0));
    }

    [Fact]
    public void PlayerWalksTurnsAndStops()
    {
        Start("host");
        var player = Frame(KeyCode.S);
        // A movement speed of 10 times 0.1 seconds gives one unit down, with the legs turned 180
        // degrees.
        Assert.Equal((new Vector3(0, -1, 0), 180, true), (player.transform.position, player.Legs.transform.rotation.angle, player.UpperBodyAnim.GetBool("IsWalking")));
        Frame(KeyCode.W, KeyCode.A);
        Frame(KeyCode.W, KeyCode.A);
        // Each W+A frame moves one unit on both axes, so two frames take (0, -1) to (-2, 1), with
        // the legs at 45 degrees.
        Assert.Equal((new Vector3(-2, 1, 0), 45), (player.transform.position, player.Legs.transform.rotation.angle));
        Assert.False(Frame().LegsAnim.GetBool("IsWalking"));
    }

    [Fact]
    public void PlayerAimsAtTheMouse()
    {
        Start("host");
        Input.mousePosition = new Vector3(400, 200, 0);
        // The mouse at (400, 200) is one unit below the camera, so the upper body aims straight
        // down. x is rounded because sine and cosine leave a tiny remainder.
        var up = Frame().UpperBody.transform.up;
        Assert.Equal((0, -1), (System.MathF.Round(up.x, 3), up.y));
    }

    [Fact]
    public void CameraFollowsItsTarget()
    {
        Start("host");
        Frame(KeyCode.D);
        var follow = Object.FindObjectOfType<CameraFollow>();
        // After one frame of D the camera has moved only 0.1 of the player's one unit, and it sits
        // at z -10.
        Assert.Equal((new Vector3(0.1f, 0, -10), true), (follow.transform.position, follow.GetComponent<Camera>().enabled));
    }

    [Fact]
    public void WorldIsMadeOfChunks()
    {
        Start("host");
        // Expects 81 chunks at whole positions 1 to 9, with the first coordinate varying slowest.
        Assert.Equal(Enumerable.Range(1, 9).SelectMany(row => Enumerable.Range(1, 9).Select(column => new Vector3(row, column, 0))), GameObject.FindGameObjectsWithTag("Chunk").Select(chunk => chunk.transform.position));
    }

    [Fact]
    public void ChunkTerrainFollowsTheNoise()
    {
        Start("join");
        Frame();
        Thread.Sleep(500);
        // Index 10 is the chunk at (2, 2). Each of its 100 tiles is compared with the noise
        // sampled at that tile's own offset from -200, scaled by 0.7.
        var tiles = GameObject.FindGameObjectsWithTag("Chunk")[10].GetComponent<Tilemap>();
        Assert.All(Enumerable.Range(0, 100), i =>
        {
            var noise = Mathf.PerlinNoise((i / 10 - 200) * 0.7f, (i % 10 - 200) * 0.7f);
            Assert.Equal(noise < 0.2f ? "water" : noise < 0.4f ? "sand" : noise == 0.5f ? null : "grass", tiles.GetTile(new Vector3Int(5 - i / 10, 5 - i % 10, 0))?.name);
        });
    }

    [Fact]
    public void FarChunksAreHiddenAndShownAgain()
    {
        Start("host");
        Frame();
        // Expects 69 chunks shown at the start, 81 after eight frames moving up and right, and
        // none after thirty more.
        foreach (var (frames, shown) in new[] { (0, 69), (8, 81), (30, 0) })
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(KeyCode.W, KeyCode.D);
            }
            Thread.Sleep(1200);
            Assert.Equal(shown, Shown());
        }
    }
}
