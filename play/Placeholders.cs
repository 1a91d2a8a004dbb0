// The start's part of the engine: blank placeholder objects for a component's fields, as a scene
// file would give them. No art: only names, components and array sizes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
    /// <summary>A new object named name under parent, with the given components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static T Make<T>(string name, Transform parent) where T : Component =>
        typeof(T) == typeof(Transform) ? (T)(Component)Make(name, parent).transform : Make(name, parent, typeof(T)).GetComponent<T>();

    public static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Gives every empty public field of the target a placeholder named after the field: objects
    /// and components under parentOf(field) (or the target's own object), assets as blank assets,
    /// arrays and lists with sizes[field] entries (1 when not given), serialisable classes filled
    /// the same way. Fields already set are left as they are.
    /// </summary>
    public static void Fill(object target, Transform owner, IDictionary<string, int> sizes = null, Func<string, Transform> parentOf = null)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            object current = f.GetValue(target);
            Type t = f.FieldType;
            Transform parent = parentOf?.Invoke(f.Name) ?? owner;
            int size = sizes != null && sizes.TryGetValue(f.Name, out int n) ? n : 1;
            if (t.IsArray)
            {
                if (current != null && ((Array)current).Length > 0) continue;
                Type e = t.GetElementType();
                if (!Fillable(e)) continue;
                Array a = Array.CreateInstance(e, size);
                for (int i = 0; i < size; i++) a.SetValue(New(e, f.Name + "_" + (i + 1), parent, sizes), i);
                f.SetValue(target, a);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                if (current != null && ((IList)current).Count > 0 || !Fillable(e)) continue;
                IList l = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < size; i++) l.Add(New(e, f.Name + "_" + (i + 1), parent, sizes));
                f.SetValue(target, l);
            }
            else if (current == null && Fillable(t))
                f.SetValue(target, New(t, f.Name, parent, sizes));
        }
    }

    static bool Fillable(Type t) => typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(UnityEngine.Object) && t.Assembly == typeof(GameObject).Assembly
        || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string);

    static object New(Type t, string name, Transform parent, IDictionary<string, int> sizes)
    {
        if (t == typeof(GameObject)) return Make(name, parent);
        if (t == typeof(Transform)) return Make(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(t)) return Make(name, parent, t).GetComponent(t);
        if (t == typeof(AudioClip)) return Clip(name);
        if (t == typeof(Texture2D)) return new Texture2D(16, 16) { name = name };
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }
        object data = Activator.CreateInstance(t);
        Fill(data, parent, sizes);
        return data;
    }
}
