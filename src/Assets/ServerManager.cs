using Mirror;
using UnityEngine;

public class ServerManager : NetworkBehaviour
{
    public GameObject spherePrefab;
    [SerializeField] private int numberOfSpheres = 10;
    public Transform spawnPoint;

    public override void OnStartServer()
    {
        // Spawn a certain number of spheres at the spawnPoint.
        for (int x = 0; x < numberOfSpheres; x++)
        {
            // Spawn replicates each server-side instance to clients; all share one spawn pose.
            NetworkServer.Spawn(Instantiate(spherePrefab, spawnPoint.position, spawnPoint.rotation));
        }
    }
}
