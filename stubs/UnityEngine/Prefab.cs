// Stand-in for Unity's prefab assets: a `.prefab` is a text file naming objects, components and field values (format: README.md, section "Stand-ins and replacements").
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    // Lines `<path>: <Type>, ...` create objects ("." is the root) and add components; indented lines
    // `[<Type>.]<member> = <value>` set a member of one of them; for a UnityEvent member the value
    // `<path> <Type>.<Method>` adds a persistent call. The result is an inactive asset root.
    static class Prefab
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        // A Component type gets the root's component of that type.
        internal static Object Load(string file, Type type)
        {
            var root = Build(Path.GetFileNameWithoutExtension(file), File.ReadAllLines(file));
            return typeof(Component).IsAssignableFrom(type) ? root.GetComponent(type) : root;
        }

        static GameObject Build(string name, string[] lines)
        {
            var objects = new Dictionary<string, GameObject>();
            var listed = new Dictionary<GameObject, List<Component>>();
            var members = new List<(GameObject go, string member, string value, int line)>();
            var root = Node(".", objects, listed, name);
            GameObject current = null;
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                var text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#")) continue;
                int at = text.IndexOf(char.IsWhiteSpace(line[0]) ? '=' : ':');
                if (at < 0 || (char.IsWhiteSpace(line[0]) && current == null)) Error(name, i, "not an object or member line");
                else if (char.IsWhiteSpace(line[0])) members.Add((current, text.Substring(0, at).Trim(), text.Substring(at + 1).Trim(), i));
                else
                {
                    current = Node(text.Substring(0, at).Trim(), objects, listed, name);
                    foreach (var typeName in text.Substring(at + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        var type = FindType(typeName);
                        var c = type == null ? null : current.AddComponent(type, null);
                        if (c == null) Error(name, i, "no component type " + typeName);
                        else listed[current].Add(c);
                    }
                }
            }
            foreach (var m in members)
            {
                try { Assign(m.go, listed[m.go], m.member, m.value, objects); }
                catch (Exception e) { Error(name, m.line, e.Message); }
            }
            foreach (var go in objects.Values)
                foreach (var c in go._components.ToArray()) GameObject.Fill(c, new List<Type>());
            foreach (var c in root.GetComponentsInChildren<Component>(true)) EmptyCollections(c);
            return root;
        }

        // The object at a path, created (with its parents) the first time.
        static GameObject Node(string path, Dictionary<string, GameObject> objects, Dictionary<GameObject, List<Component>> listed, string rootName)
        {
            if (objects.TryGetValue(path, out var go)) return go;
            int slash = path.LastIndexOf('/');
            var parent = path == "." ? null : Node(slash < 0 ? "." : path.Substring(0, slash), objects, listed, rootName);
            go = new GameObject(path == "." ? rootName : path.Substring(slash + 1)) { _asset = parent == null };
            // Every object here gets a RectTransform, where in Unity only UI objects have one and
            // the others have a plain Transform.
            go.AddRaw(typeof(RectTransform));
            go.transform.SetParent(parent?.transform, false);
            objects[path] = go;
            listed[go] = new List<Component>();
            return go;
        }

        static void Assign(GameObject go, List<Component> listed, string member, string value, Dictionary<string, GameObject> objects)
        {
            if (member == "active")
            {
                go.SetActive(bool.Parse(value));
                return;
            }
            int dot = member.LastIndexOf('.');
            var type = dot < 0 ? null : FindType(member.Substring(0, dot)) ?? throw new Exception("no type " + member.Substring(0, dot));
            var name = member.Substring(dot + 1);
            var target = (type != null ? go.GetComponent(type) : listed.Append(go.transform).FirstOrDefault(c => Member(c.GetType(), name) != null))
                ?? throw new Exception($"no component with member {member} on {go.name}");
            var m = Member(target.GetType(), name) ?? throw new Exception($"{target.GetType().Name} has no member {name}");
            if (m is FieldInfo e && typeof(UnityEventBase).IsAssignableFrom(e.FieldType)) Listen(target, e, value, objects);
            else if (m is FieldInfo f) f.SetValue(target, Convert(value, f.FieldType, objects));
            else ((PropertyInfo)m).SetValue(target, Convert(value, ((PropertyInfo)m).PropertyType, objects));
        }

        // `<path> <Type>.<Method>`: the method of that component of the prefab, taking the event's value or nothing.
        static void Listen(Component owner, FieldInfo field, string value, Dictionary<string, GameObject> objects)
        {
            var words = value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int dot = words.Length == 2 ? words[1].LastIndexOf('.') : -1;
            if (dot < 0) throw new Exception("not <path> <Type>.<Method>: " + value);
            var type = FindType(words[1].Substring(0, dot)) ?? throw new Exception("no type " + words[1].Substring(0, dot));
            var target = (Component)Reference(words[0], type, objects);
            var ev = (UnityEventBase)field.GetValue(owner) ?? (UnityEventBase)Activator.CreateInstance(field.FieldType, true);
            field.SetValue(owner, ev);
            var eventType = ev.GetType();
            while (eventType != null && !(eventType.IsGenericType && eventType.GetGenericTypeDefinition() == typeof(UnityEvent<>))) eventType = eventType.BaseType;
            var args = eventType == null ? Type.EmptyTypes : eventType.GetGenericArguments();
            var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public).OrderByDescending(x => x.GetParameters().Length)
                .FirstOrDefault(x => x.Name == words[1].Substring(dot + 1) && (x.GetParameters().Length == 0 || x.GetParameters().Select(p => p.ParameterType).SequenceEqual(args)))
                ?? throw new Exception($"{type.Name} has no method {words[1].Substring(dot + 1)} taking {string.Join(", ", args.Select(a => a.Name))} or nothing");
            ev._persistent.Add((target, method));
        }

        static MemberInfo Member(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                var f = t.GetField(name, All);
                if (f != null && !f.IsInitOnly) return f;
                var p = t.GetProperty(name, All);
                if (p?.GetSetMethod(true) != null) return p;
            }
            return null;
        }

        static object Convert(string value, Type type, Dictionary<string, GameObject> objects)
        {
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null && typeof(Object).IsAssignableFrom(element))
            {
                var items = value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Select(s => Convert(s, element, objects)).ToArray();
                var array = Array.CreateInstance(element, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            if (typeof(Object).IsAssignableFrom(type) && value == "null") return null;
            if (IsReference(type)) return Reference(value, type, objects);
            if (typeof(Object).IsAssignableFrom(type))
            {
                // An asset-typed value becomes a new, empty instance that holds only the given
                // name, unlike Unity, where the field refers to the real asset and its content.
                var asset = (Object)Activator.CreateInstance(type, true);
                asset._name = value;
                return asset;
            }
            if (type == typeof(string)) return value.Replace("\\n", "\n");
            if (type.IsEnum) return Enum.Parse(type, value);
            return JsonConvert.DeserializeObject(value, type);
        }

        static bool IsReference(Type type) => type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);

        static object Reference(string path, Type type, Dictionary<string, GameObject> objects)
        {
            if (!objects.TryGetValue(path, out var go)) throw new Exception("no object " + path);
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? throw new Exception($"no {type.Name} on {path}");
        }

        // Unity never leaves a serialized array or list null.
        static void EmptyCollections(Component c)
        {
            for (var t = c.GetType(); Array.IndexOf(Object._stops, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if (Object.IsSerialized(f) && f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        // A full name, or a bare name in the global namespace, then UnityEngine, UnityEngine.UI, UnityEngine.EventSystems.
        static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out var type)) return type;
            var names = name.Contains('.') ? new[] { name } : new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name, "UnityEngine.EventSystems." + name };
            foreach (var assemblies in new[] { AppDomain.CurrentDomain.GetAssemblies(), Referenced() })
            {
                type = names.Select(n => assemblies.Select(a => a.GetType(n)).FirstOrDefault(t => t != null)).FirstOrDefault(t => t != null);
                if (type != null) return _types[name] = type;
            }
            return null;
        }

        // The loaded assemblies with what they reference beyond the framework, loading it (component types may sit in a library not yet loaded).
        static Assembly[] Referenced()
        {
            var list = AppDomain.CurrentDomain.GetAssemblies().ToList();
            for (int i = 0; i < list.Count; i++)
                foreach (var n in list[i].GetReferencedAssemblies())
                    if (!n.Name.StartsWith("System") && !n.Name.StartsWith("Microsoft") && n.Name != "netstandard" && !list.Exists(a => a.GetName().Name == n.Name))
                    {
                        try { list.Add(Assembly.Load(n)); }
                        catch (Exception) { }
                    }
            return list.ToArray();
        }

        static void Error(string prefab, int line, string message) => Debug.LogError($"{prefab}.prefab line {line + 1}: {message}");
    }
}
