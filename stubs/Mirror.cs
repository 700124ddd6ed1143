// Stand-in for Mirror in host mode: [Command] and [ClientRpc] methods run where they are called.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror;

public class CommandAttribute : Attribute { }
public class ClientRpcAttribute : Attribute { }

public class NetworkIdentity : MonoBehaviour
{
    public uint netId;
    public bool isServer, isLocalPlayer;
}

public class NetworkBehaviour : MonoBehaviour
{
    public NetworkIdentity netIdentity => GetComponent<NetworkIdentity>();
    public bool isServer => netIdentity.isServer;
    public bool isLocalPlayer => netIdentity.isLocalPlayer;
    public virtual void OnStartServer() { }
    public virtual void OnStartAuthority() { }
}

public static class NetworkServer
{
    static uint lastNetId;

    /// <summary>
    /// Unlike Mirror, Spawn here only runs OnStartServer, by SendMessage, and never calls
    /// OnStartAuthority or any client callback.
    /// </summary>
    public static void Spawn(GameObject obj)
    {
        var identity = obj.GetComponent<NetworkIdentity>();
        identity.netId = ++lastNetId;
        identity.isServer = true;
        NetworkClient.spawned[identity.netId] = identity;
        obj.SendMessage("OnStartServer");
    }
}

public static class NetworkClient { public static Dictionary<uint, NetworkIdentity> spawned = new(); }
