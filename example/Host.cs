// The start: plays the engine's and NetworkManager's part.
using System;
using System.Linq;
using System.Reflection;
using Mirror;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// A missing field name gives null, and SetValue then throws.
    /// </summary>
    static FieldInfo Field(string name) => typeof(PlayerController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    static GameObject Networked()
    {
        var obj = new GameObject();
        obj.AddComponent<NetworkIdentity>();
        return obj;
    }

    public static void StartServer()
    {
        var manager = Networked().AddComponent<ServerManager>();
        manager.spherePrefab = Networked();
        manager.spawnPoint = new GameObject().transform;
        manager.spawnPoint.position = new Vector3(0, 5, 0);
        NetworkServer.Spawn(manager.gameObject);
    }

    public static GameObject SpawnPlayer(bool firstPerson)
    {
        var player = Networked();
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerInput>();
        if (firstPerson) player.AddComponent<FirstPersonController>();
        else
        {
            var controller = player.AddComponent<PlayerController>();
            Field("hat").SetValue(controller, new GameObject());
            Field("objectToSpawn").SetValue(controller, Networked());
        }
        // This follows Unity's start-up order, so Start caches the components that Update needs.
        foreach (var message in new[] { "Awake", "OnEnable", "Start" }) player.SendMessage(message);
        NetworkServer.Spawn(player);
        // This is set after Spawn, so OnStartServer runs while the player is not local, and before
        // OnStartAuthority, which enables the actions.
        player.GetComponent<NetworkIdentity>().isLocalPlayer = true;
        player.SendMessage("OnStartAuthority");
        return player;
    }

    public static string Frame(GameObject player, string line)
    {
        var words = line.Split(' ');
        int Key(string key) => words.Contains(key) ? 1 : 0;
        var actions = player.GetComponent<PlayerInput>().playerActions;
        actions.Move.value = new Vector2(Key("d") - Key("a"), Key("w") - Key("s"));
        // Numeric words add up, so "90 -30" turns 60 degrees.
        actions.Look.value = new Vector2(words.Sum(word => float.TryParse(word, out var turn) ? turn : 0), 0);
        actions.Jump.value = (float)Key("space");
        // The list is cleared each frame, so a key is down only on frames whose line names it.
        Input.keysDown.Clear();
        // Enum.TryParse ignores case and also takes numbers, so "0" adds Space and "1" adds H.
        foreach (var word in words) if (Enum.TryParse(word, true, out KeyCode key)) Input.keysDown.Add(key);
        player.SendMessage("Update");
        player.SendMessage("FixedUpdate");
        var v = player.GetComponent<Rigidbody>().linearVelocity;
        // Values that round to zero use the third section, so -0.001 prints 0.
        string F(float f) => f.ToString("0.##;-0.##;0");
        var hat = player.GetComponent<PlayerController>() is { } controller ? ((GameObject)Field("hat").GetValue(controller)).activeSelf ? "on" : "off" : "-";
        return $"velocity ({F(v.x)}, {F(v.y)}, {F(v.z)}) hat {hat} carried {NetworkClient.spawned.Values.Count(i => i.transform.parent == player.transform)}";
    }

    public static void Main(string[] args)
    {
        StartServer();
        // The count leaves out the manager's own identity.
        Console.WriteLine($"{NetworkClient.spawned.Count - 1} spheres spawned");
        var player = SpawnPlayer(args.Contains("first-person"));
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Frame(player, line));
    }
}
