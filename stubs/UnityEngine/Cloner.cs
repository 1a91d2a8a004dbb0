// Stand-in for the Unity engine (UnityEngine): Object.Instantiate as a deep copy of a hierarchy and
// its serialised fields. Written from the game's calls; not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject's hierarchy, or a lone Object, together with the fields that Unity would
    /// serialise, registers the copies with Engine and activates the active ones within the call,
    /// as Unity's Instantiate does.
    /// </summary>
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            foreach (Transform t in source.transform.SelfAndDescendants())
            {
                GameObject g = t.gameObject;
                GameObject ng = new GameObject(g.name, false) { tag = g.tag, layer = g.layer, activeSelfFlag = g.activeSelfFlag };
                map[g] = ng;
                foreach (Component c in g.components.Where(c => !c.destroyed))
                    map[c] = ng.Add((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform t in source.transform.SelfAndDescendants())
            {
                Transform nt = (Transform)map[t];
                nt.localPosition = t.localPosition; nt.localRotation = t.localRotation; nt.localScale = t.localScale;
                if (t != source.transform) { nt.parentT = (Transform)map[t.parentT]; nt.parentT.children.Add(nt); }
                foreach (Component c in t.gameObject.components.Where(c => !c.destroyed && !(c is Transform)))
                {
                    Component nc = (Component)map[c];
                    CopyFields(c, nc, map, c.GetType().Assembly == typeof(Cloner).Assembly);
                    if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                }
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            if (position.HasValue) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation.Value; }
            if (parent != null) root.transform.SetParent(parent, position.HasValue);
            List<GameObject> created = root.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            Engine.objects.AddRange(created);
            foreach (GameObject g in created) if (g.activeInHierarchy) Engine.Activate(g);
            return original is GameObject ? root : (Object)map[original];
        }

        static FieldInfo[] Fields(Type t, bool engineType)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] f)) return f;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type x = t; x != null && x != typeof(Component) && x != typeof(Behaviour) && x != typeof(MonoBehaviour) && x != typeof(Object) && x != typeof(object); x = x.BaseType)
                foreach (FieldInfo fi in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsNotSerialized || fi.IsInitOnly || typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
                    if (engineType || fi.IsPublic || fi.IsDefined(typeof(SerializeField))) list.Add(fi);
                }
            return fieldCache[t] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool engineType)
        {
            foreach (FieldInfo f in Fields(from.GetType(), engineType))
            {
                object v = f.GetValue(from);
                if (Serializable(f.FieldType) || engineType) f.SetValue(to, Copy(v, map, engineType));
            }
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Serializable(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
            || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true);

        static object Copy(object v, Dictionary<object, object> map, bool engineType)
        {
            // A null field stays null, unlike Unity, which gives a null field of a serialisable
            // class a new default instance when it instantiates.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object n) ? n : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, engineType), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Copy(e, map, engineType));
                return nl;
            }
            if (v is IDictionary d)
            {
                IDictionary nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = Copy(e.Value, map, engineType);
                return nd;
            }
            if (engineType && !Serializable(t)) return v;
            // Two fields that share one plain object still share one copy here, unlike Unity,
            // which copies each by value and so gives each field its own object.
            if (map.TryGetValue(v, out object done)) return done;
            object copy = Activator.CreateInstance(t, true);
            map[v] = copy;
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
