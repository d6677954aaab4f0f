/*
 * Menu handlers that load scene 1 and store in PlayerPrefs whether to host (0) or join as a client
 * (1).
 */
using UnityEngine;
using MLAPI;
using UnityEngine.SceneManagement;

public class NetworkMenu : NetworkBehaviour
{
    readonly string connection = "Connection";

    public void HostServer()
    {
        SceneManager.LoadScene(1);
        PlayerPrefs.SetInt(connection, 0);
    }

    public void Client()
    {
        SceneManager.LoadScene(1);
        PlayerPrefs.SetInt(connection, 1);
    }
}
