// Stand-in of the Unity engine (Object.Instantiate): copies an object's serialized fields, remapping references inside the copied hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                Object copy = (Object)Create(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root;
            PlayerLoop.suspendWake++;
            try
            {
                root = CopyHierarchy(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c)
                    {
                        CopyFields(c, pair.Value, map, 0);
                        if (c is Behaviour b)
                        {
                            ((Behaviour)pair.Value).enabledValue = b.enabledValue;
                        }
                    }
                }
                root.name = source.name + "(Clone)";
                root.transform.AttachTo(parent);
                if (placed)
                {
                    root.transform.position = position;
                    root.transform.rotation = rotation;
                }
            }
            finally
            {
                PlayerLoop.suspendWake--;
            }
            PlayerLoop.Wake(root);
            return original is Component component ? map[component] : root;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is RectTransform)
                {
                    map[c] = copy.ReplaceTransform();
                }
                else if (c is Transform)
                {
                    map[c] = copy.transform;
                }
                else if (!c.destroyed)
                {
                    map[c] = copy.Attach((Component)Create(c.GetType()));
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyHierarchy(child.gameObject, map).transform.AttachTo(copy.transform);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in Fields(source.GetType()))
            {
                field.SetValue(target, Copy(field.GetValue(source), map, depth));
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field stays null here. Unity's serializer instead gives a null field of a
                // serializable class a new instance in the copy.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Delegate d:
                    return Remap(d, map);
                case string _:
                    return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Copy(array.GetValue(i), map, depth), i);
                    }
                    return newArray;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    newList.Add(Copy(item, map, depth));
                }
                return newList;
            }
            if (depth >= MaxDepth)
            {
                return type.IsValueType ? value : null;
            }
            // The runtime type is copied, so a subclass instance keeps its type. Unity serializes
            // such a field by its declared type.
            object copy = type.IsValueType ? value : Create(type);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }

        static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate[] calls = d.GetInvocationList();
            if (calls.Length > 1)
            {
                Delegate combined = null;
                foreach (Delegate call in calls)
                {
                    combined = Delegate.Combine(combined, Remap(call, map));
                }
                return combined;
            }
            if (d.Target is Object target && map.TryGetValue(target, out Object mapped))
            {
                return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
            }
            return d;
        }

        static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerialized(f.FieldType, false))
                    {
                        fields.Add(f);
                    }
                }
            }
            cached = fields.ToArray();
            fieldCache[type] = cached;
            return cached;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        static bool IsSerialized(Type t, bool inCollection)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                // Delegates pass only as array or list elements, and are then copied with their
                // targets remapped. Unity's serializer copies no delegates.
                return inCollection;
            }
            if (t.IsArray)
            {
                // Arrays and lists nested inside arrays or lists pass this check, although Unity's
                // serializer skips such nested collections.
                return t.GetArrayRank() == 1 && IsSerialized(t.GetElementType(), true);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerialized(t.GetGenericArguments()[0], true);
            }
            if (t.IsAbstract || t.IsInterface || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) || typeof(UnityEventBase).IsAssignableFrom(t);
        }
    }
}
