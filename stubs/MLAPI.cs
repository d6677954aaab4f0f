// Stand-in for MLAPI, Unity's networking library: one peer, no transport, so a client reaches no host.
using UnityEngine;

namespace MLAPI
{
    public class NetworkManager : MonoBehaviour
    {
        public GameObject PlayerPrefab;
        public bool IsHost, IsClient;

        public static NetworkManager Singleton => FindObjectOfType<NetworkManager>();

        public void StartHost(Vector3? position, Quaternion? rotation)
        {
            IsHost = IsClient = true;
            Instantiate(PlayerPrefab, position ?? default, rotation ?? default);
        }

        public void StartClient() => IsClient = true;
    }

    // A host owns its scene and the player it spawned; a client that reached no host owns nothing.
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>
        /// This is true for every object while hosting; MLAPI asks each object's owner.
        /// </summary>
        public bool IsOwner => NetworkManager.Singleton?.IsHost == true;
    }
}

namespace MLAPI.Connection
{
    public class NetworkClient { }
}
