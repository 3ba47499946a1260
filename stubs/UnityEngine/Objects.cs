// A plain stand-in for the Unity engine: objects, components and the scene's physics, with only
// what the project's scripts and the start use.
using System.Collections.Generic;

namespace UnityEngine;

public class Object {
    public string name;

    // Copies the GameObject and its components field by field into the scene, at that place.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject source = original as GameObject;
        GameObject clone = new GameObject(source.name + "(Clone)");
        clone.tag = source.tag;
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        clone.transform.localScale = source.transform.localScale;
        foreach (Component component in source._components)
        {
            Component copy = (Component)component.MemberwiseClone();
            copy.gameObject = clone;
            clone._components.Add(copy);
        }
        return clone as T;
    }

    // Takes effect at the frame's end.
    public static void Destroy(Object obj)
    {
        Engine.Doomed.Add((GameObject)obj);
    }
}

public class Sprite : Object {
}

public class GameObject : Object {
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> _components = new List<Component>();

    // A new GameObject is put into the active scene.
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        Engine.Objects.Add(this);
    }

    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        _components.Add(component);
        return component;
    }

    // The first component of that type or a subtype.
    public T GetComponent<T>()
    {
        foreach (Component component in _components)
            if (component is T found)
                return found;
        return default(T);
    }

    // An active object of the scene.
    public static GameObject Find(string name)
    {
        return Engine.Objects.Find(go => go.activeSelf && go.name == name);
    }
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }

    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool _awoken, _started;

    public static void print(object message) { System.Console.WriteLine(message); }
}

public class Transform : Component {
    public Vector3 position = Vector3.zero;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

    public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

    // Forward points at the target and up stays up.
    public void LookAt(Transform target)
    {
        Vector3 d = target.position - position;
        double pitch = System.Math.Atan2(-d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z));
        double yaw = System.Math.Atan2(d.x, d.z);
        rotation = Quaternion.Euler((float)pitch * Mathf.Rad2Deg, (float)yaw * Mathf.Rad2Deg, 0);
    }
}

public class Camera : Behaviour {
    // The Camera of the active object tagged MainCamera.
    public static Camera main
    {
        get
        {
            GameObject go = Engine.Objects.Find(o => o.activeSelf && o.tag == "MainCamera");
            return go == null ? null : go.GetComponent<Camera>();
        }
    }
}

// Every collider is a sphere around its object's position.
public class Collider : Component {
    public float radius = 0.5f;
    public bool isTrigger;
}

public class CharacterController : Collider {
    // Moves in the horizontal plane; there is no ground or gravity here.
    public bool SimpleMove(Vector3 speed)
    {
        transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
        return true;
    }
}

public struct RaycastHit {
    public Transform transform;
}

public static class Physics {
    // The collider nearest along the ray, leaving out those the ray starts inside.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
    {
        hitInfo = new RaycastHit();
        float nearest = float.MaxValue;
        Vector3 unit = direction * (1 / Vector3.Distance(direction, Vector3.zero));
        foreach (GameObject go in Engine.Objects)
        {
            Collider collider = go.GetComponent<Collider>();
            Vector3 toCenter = go.transform.position - origin;
            float along = toCenter.x * unit.x + toCenter.y * unit.y + toCenter.z * unit.z;
            if (go.activeSelf && collider != null && along < nearest && Vector3.Distance(toCenter, Vector3.zero) > collider.radius
                && along > 0 && Vector3.Distance(toCenter, unit * along) <= collider.radius)
            {
                nearest = along;
                hitInfo.transform = go.transform;
            }
        }
        return hitInfo.transform != null;
    }
}
