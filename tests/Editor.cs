// Test helper doing the editor's part: objects with components, and blank placeholders for the
// inspector references that a prefab's scripts read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Editor
{
    /// <summary>A new object under the parent (a root when null) with the given components.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static GameObject Obj(string name, Transform parent, float x, float y, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A root object that stays inactive while the scene is wired; SetActive(true) loads it.</summary>
    public static GameObject InactiveRoot(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>What every scene holds for TransitionManager: "_MainManager" and "Transition" with its "TipText".</summary>
    public static TransitionManager Transition(Transform root)
    {
        GameObject transition = Obj("Transition", root, typeof(Animator));
        Obj("TipText", transition.transform, typeof(UnityEngine.UI.Text));
        var manager = Obj("_MainManager", root, typeof(TransitionManager)).GetComponent<TransitionManager>();
        manager.TransitionClip = new AnimationClip { length = 1f };
        return manager;
    }

    public static Sprite[] Sprites(int n)
    {
        var sprites = new Sprite[n];
        for (int i = 0; i < n; i++) sprites[i] = new Sprite { name = "Sprite_" + i };
        return sprites;
    }

    /// <summary>Fills the script's public reference fields that are still empty, as a prefab would
    /// hold them: a child object for an object or an engine component (an object is a blank sprite
    /// with an animator and a kinematic body), blank sprites, materials and clips, empty lists of
    /// anything else.</summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null && !(f.GetValue(script) is UnityEngine.Object o && !o)) continue;
            if (f.IsDefined(typeof(HideInInspector))) continue;
            object value = Placeholder(f.FieldType, f.Name, script.transform);
            if (value != null) f.SetValue(script, value);
        }
        return script;
    }

    static object Placeholder(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject))
        {
            GameObject go = Obj(name, parent, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D));
            go.GetComponent<Rigidbody2D>().isKinematic = true;
            return go;
        }
        if (type == typeof(Transform)) return Obj(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly)
            return Obj(name, parent, type).GetComponent(type);
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(Material)) return new Material { name = name };
        if (type == typeof(AnimationClip)) return new AnimationClip { name = name, length = 1f };
        if (type == typeof(Sprite[])) return Sprites(50);
        if (type == typeof(List<Sprite>)) return new List<Sprite>(Sprites(50));
        if (type == typeof(List<Material>)) return new List<Material> { new Material(), new Material(), new Material(), new Material(), new Material(), new Material(), new Material() };
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        return null;
    }
}
