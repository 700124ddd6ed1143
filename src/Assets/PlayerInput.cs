/*
 * Gives each player object its own InputActions instance, read for movement, look and jump.
 */
using Mirror;
using UnityEngine;

public class PlayerInput : NetworkBehaviour
{
    public InputActions playerActions = new InputActions();
}
