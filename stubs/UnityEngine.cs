// Stands in for the Unity engine: only what the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(Dot(this, this));
    /// <summary>
    /// A zero vector gives NaN components here, while Unity returns a zero vector when the
    /// magnitude is too small.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));
    public static Quaternion Euler(Vector3 euler) => new(euler);

    // Yaw-pitch-roll turns about z, then x, then y, the order the engine uses.
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var e = q.eulerAngles * (MathF.PI / 180);
        var turn = System.Numerics.Quaternion.CreateFromYawPitchRoll(e.y, e.x, e.z);
        var t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), turn);
        return new Vector3(t.X, t.Y, t.Z);
    }
}

public enum KeyCode
{
    A, D, S, W, Space, LeftShift
}

public static class Input
{
    public static Vector3 mousePosition;
    public static HashSet<KeyCode> keys = new();
    public static bool GetKey(KeyCode key) => keys.Contains(key);
}

public static class Cursor
{
    public static bool visible = true;
}

public static class Debug
{
    /// <summary>
    /// Writes to the console, where Unity's Debug.Log writes to its own log.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
}

public class SerializeFieldAttribute : Attribute
{
}

public class Collision
{
}

public class Transform
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
    /// <summary>
    /// Unity derives forward from the rotation, but in this stub it is a plain field that only
    /// LookAt sets.
    /// </summary>
    public Vector3 forward;
    public void LookAt(Vector3 target) => forward = (target - position).normalized;
}

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name;
    public Transform transform = new();
    List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    public static GameObject Find(string name) => scene.Find(o => o.name == name);

    public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    // Private ones too, as the engine's messages do.
    public void SendMessage(string methodName, object value = null)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (var component in components)
        {
            // Components without the method are passed over silently, while Unity's SendMessage by
            // default logs an error when no component receives the message.
            component.GetType().GetMethod(methodName, flags)?.Invoke(component, value == null ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component
{
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Camera : Component
{
    public static Camera main;
}

public class SphereCollider : Component
{
    public float radius = 0.5f;
}

public record struct RaycastHit(Vector3 point, Rigidbody rigidbody);

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        var found = false;
        var d = direction.normalized;
        foreach (var obj in GameObject.scene)
        {
            var radius = obj.GetComponent<SphereCollider>()?.radius ?? float.NaN;
            var m = origin - obj.transform.position;
            var b = Vector3.Dot(m, d);
            var c = Vector3.Dot(m, m) - radius * radius;
            var distance = -b - MathF.Sqrt(b * b - c);
            // c <= 0: the sphere holds the origin; NaN: no sphere, or the ray misses it.
            if (c > 0 && distance >= 0 && distance <= maxDistance)
            {
                maxDistance = distance;
                found = true;
                hitInfo = new(origin + d * distance, obj.GetComponent<Rigidbody>());
            }
        }
        return found;
    }
}
