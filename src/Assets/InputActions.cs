// The project's input actions, as Unity would generate them from its input asset.
using UnityEngine.InputSystem;

public class InputActions
{
    /// <summary>
    /// New actions start disabled until Enable is called.
    /// </summary>
    public InputAction Move = new(), Look = new(), Jump = new();

    public void Enable() { Move.Enable(); Look.Enable(); Jump.Enable(); }
    public void Disable() { Move.Disable(); Look.Disable(); Jump.Disable(); }
}
