// Stand-in for Unity. Rotation is a yaw in degrees; the ground is flat at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject();
        // Each component is shallow-copied by MemberwiseClone, so reference fields stay shared
        // with the original; Unity's Instantiate deep-copies the object and its children.
        copy.components.AddRange(original.components.Skip(1).Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    public List<Component> components = new();
    public bool activeSelf = true;
    public GameObject() { AddComponent<Transform>(); }
    public Transform transform => (Transform)components[0];
    public void SetActive(bool value) { activeSelf = value; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Any component with a matching method, public or not, is called, and a missing receiver is
    /// silently ignored, unlike Unity, which reports an error by default.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }
public class ScriptableObject : Object { }
public class Texture2D : Object { }
public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public class Transform : Component
{
    public Transform parent;
    public Vector3 position, localPosition;
    public Quaternion rotation, localRotation;
    float Yaw => rotation.yaw * MathF.PI / 180;
    public Vector3 forward => new(MathF.Sin(Yaw), 0, MathF.Cos(Yaw));
    public Vector3 right => new(MathF.Cos(Yaw), 0, -MathF.Sin(Yaw));
    public void SetParent(Transform value) { parent = value; }
    public void Rotate(Vector3 axis, float angle) { rotation.yaw += axis.y * angle; }
}

public class Rigidbody : Component
{
    public Vector3 linearVelocity;
    public Vector3 velocity { get => linearVelocity; set => linearVelocity = value; }
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 zero => default;

    public static Vector2 ClampMagnitude(Vector2 v, float max)
    {
        float length = MathF.Sqrt(v.x * v.x + v.y * v.y);
        return length > max ? new(v.x / length * max, v.y / length * max) : v;
    }
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => default;
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * t;
}

public struct Quaternion { public float yaw; public static Quaternion identity => default; }

public struct LayerMask { }
public enum KeyCode { Space, H }

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);
    /// <summary>
    /// The mask is ignored; only a ray that crosses y = 0 from above counts as a hit.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, LayerMask mask) => origin.y >= 0 && origin.y + direction.y * maxDistance <= 0;
}

public static class Input
{
    public static List<KeyCode> keysDown = new();
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class Time { public static float fixedDeltaTime = 0.02f, deltaTime = 0.02f; }
