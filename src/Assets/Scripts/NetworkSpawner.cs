/*
 * On start, reads the choice the menu saved and starts either a host or a client through the
 * network manager.
 */
using UnityEngine;
using MLAPI;

public class NetworkSpawner : NetworkBehaviour
{
    readonly string connection = "Connection"; 
    void Start()
    {
        // A missing key reads as 0, so the game hosts by default; any value other than 0 or 1
        // starts neither.
        int Type = PlayerPrefs.GetInt(connection);
        if (Type == 1)
        {
            Client();
        }
        else if (Type == 0)
        {
            HostServer();
        }
    }

    public void HostServer()
    {
        // Passes the origin and zero rotation as the host player's spawn pose.
        NetworkManager.Singleton.StartHost(new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
    }

    public void Client()
    {
        NetworkManager.Singleton.StartClient();
    }
}
