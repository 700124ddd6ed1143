/*
 * Drives a networked player whose movement and actions are carried out on the server. The local
 * player's Update reads the Move input and two keys and sends them as commands. The server stores
 * a checked direction, which its FixedUpdate turns into Rigidbody velocity. Spawning and hat
 * toggling change state on the server, then client RPCs repeat that change on clients.
 */
using Mirror;
using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
public class PlayerController : NetworkBehaviour
{
    public float moveSpeed = 5f;
    Rigidbody rb;
    
    /// <summary>
    /// Set by CmdSetInput and read by FixedUpdate, both of which run on the server.
    /// </summary>
    Vector2 directionAxis;
    Vector2 inputAxis;

    
    [SerializeField] private GameObject hat;

    [SerializeField] private GameObject objectToSpawn;

    private PlayerInput playerInput;

    private Vector3 currentVelocity;
    private void Awake()
    {
        // Awake runs before OnEnable, so playerInput is assigned before OnEnable enables its
        // actions.
        playerInput = GetComponent<PlayerInput>();
    }
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        playerInput.playerActions.Enable();
    }


    private void OnDisable()
    {
        playerInput.playerActions.Disable();
    }
    
    void Update()
    {
        if (!isLocalPlayer) { return; }

        inputAxis = playerInput.playerActions.Move.ReadValue<Vector2>();

        // The input is sent every frame, even when unchanged, so the server's direction tracks the
        // latest reading.
        CmdSetInput(inputAxis);

        if (Input.GetKeyDown(KeyCode.Space))
        {
            CmdSpawnObject();
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            CmdToggleHat();
        }
    }

    #region Commands

    [Command]
    void CmdSpawnObject()
    {
        GameObject instantiatedObject = Instantiate(objectToSpawn, transform.position, transform.rotation);

        NetworkServer.Spawn(instantiatedObject);

        // The server parents the object and zeroes its offset locally, and RpcSetParent repeats
        // this on clients, finding both objects by netId.
        instantiatedObject.transform.SetParent(transform);
        instantiatedObject.transform.localPosition = Vector3.zero;
        instantiatedObject.transform.localRotation = Quaternion.identity;

        uint childId = instantiatedObject.GetComponent<NetworkIdentity>().netId;
        uint parentId = netIdentity.netId;

        RpcSetParent(childId, parentId);
    }

    [Command]
    private void CmdToggleHat()
    {
        bool lastState = hat.activeSelf;
        bool newState = !lastState;

        // The server flips its own hat, then sends the resulting state, so clients set that value
        // instead of toggling their own.
        hat.SetActive(newState);
        RpcShowHat(newState);

    }

    [Command]
    void CmdSetInput(Vector2 axis)
    {
        // NaN or infinite components stop the player. Otherwise the length is capped at 1, so
        // (3,4) becomes (0.6,0.8).
        if (float.IsNaN(axis.x) || float.IsNaN(axis.y) || float.IsInfinity(axis.x) || float.IsInfinity(axis.y))
        {
            directionAxis = Vector2.zero;
            return;
        }

        directionAxis = Vector2.ClampMagnitude(axis, 1f);
    }
    #endregion

    #region RPCs

    [ClientRpc]
    void RpcShowHat(bool show)
    {
        hat.SetActive(show);
    }

    [ClientRpc]
    void RpcSetParent(uint sphereNetId, uint parentNetId)
    {
        // If either netId is not yet in the client's spawned table, the RPC does nothing.
        if (NetworkClient.spawned.TryGetValue(sphereNetId, out var childIdentity) &&
            NetworkClient.spawned.TryGetValue(parentNetId, out var parentIdentity))
        {
            childIdentity.transform.SetParent(parentIdentity.transform);
            childIdentity.transform.localPosition = Vector3.zero;
            childIdentity.transform.localRotation = Quaternion.identity;
        }
    }

    #endregion
    private void FixedUpdate()
    {
        if (!isServer) { return; }

        // Use a temporary variable to hold the new velocity
        Vector3 targetVelocity = directionAxis.x * moveSpeed * transform.right * -1;
        // The current vertical velocity is kept so gravity isn't overwritten. Positive x input
        // moves along -transform.right.
        Vector3 verticalVelocity = rb.linearVelocity.y * Vector3.up;
        Vector3 axisZ = directionAxis.y * moveSpeed * transform.forward;
        targetVelocity = targetVelocity + verticalVelocity + axisZ;


        // Lerp from the current velocity to the target velocity
        currentVelocity = Vector3.Lerp(currentVelocity, targetVelocity, Time.fixedDeltaTime*10);

        // The lerp factor is fixedDeltaTime*10, so at 0.02 each step closes a fifth of the gap to
        // the target.
        rb.linearVelocity = currentVelocity;
    }
}
