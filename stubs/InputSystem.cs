// Stand-in for the Input System's InputAction.
namespace UnityEngine.InputSystem;

public class InputAction
{
    /// <summary>
    /// Tests set value directly here; real actions read it from bound devices.
    /// </summary>
    public object value;
    bool enabled;
    public void Enable() { enabled = true; }
    public void Disable() { enabled = false; }
    public T ReadValue<T>() where T : struct => enabled && value is T read ? read : default;
}
