// Stands in for the Unity engine: the player loop behind the object model. It sends the script
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationFocus),
// runs coroutines, clones objects for Instantiate and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();

        // ---- hierarchy walks (pre-order, children in sibling order)

        internal static List<GameObject> Hierarchy(bool activeOnly)
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) Collect(r, activeOnly, list);
            return list;
        }
        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            Collect(go, false, list);
            return list;
        }
        static void Collect(GameObject go, bool activeOnly, List<GameObject> list)
        {
            if (activeOnly && !go.activeSelf) return;
            list.Add(go);
            foreach (var c in go.transform.children.ToArray()) Collect(c.gameObject, activeOnly, list);
        }
        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Hierarchy(true))
                foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // ---- messages

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            int argc = name == "OnApplicationFocus" ? 1 : 0;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }
        internal static object Send(Component c, string name, object arg = null)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        // Brings one component in line with its object's state: Awake once live, then OnEnable/OnDisable.
        internal static void RefreshComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed || c.gameObject == null) return;
            var go = c.gameObject;
            if (!c.awoken && go.activeInHierarchy)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed) return;
            }
            bool live = go.activeInHierarchy;
            bool en = live && c.awoken && mb.enabled;
            if (en != c.enabledLive)
            {
                c.enabledLive = en;
                Send(c, en ? "OnEnable" : "OnDisable");
            }
            if (!live) StopCoroutines(mb);
        }
        internal static void Refresh(GameObject go)
        {
            foreach (var g in Subtree(go))
                foreach (var c in g.components.ToArray()) RefreshComponent(c);
        }

        internal static void Focus(bool focus)
        {
            foreach (var mb in LiveBehaviours()) if (!mb.destroyed) Send(mb, "OnApplicationFocus", focus);
        }

        // ---- the frame

        internal static void Frame()
        {
            // No FixedUpdate or physics step runs here; a frame is Start, Update, coroutines,
            // LateUpdate, then the deferred destroys.
            Time.Advance();
            Input.BeginFrame();
            WebJob.Poll();
            var live = LiveBehaviours();
            foreach (var c in live)
            {
                if (c.started || !c.enabledLive || c.destroyed) continue;
                c.started = true;
                if (Send(c, "Start") is IEnumerator e && c.gameObject.activeInHierarchy) StartCoroutine(c, e);
            }
            foreach (var c in live) if (c.started && c.enabledLive && !c.destroyed) Send(c, "Update");
            RunCoroutines();
            foreach (var c in LiveBehaviours()) if (c.started && c.enabledLive && !c.destroyed) Send(c, "LateUpdate");
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Input.EndFrame();
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                // Any yield value other than WaitForSeconds, a Coroutine or an AsyncOperation
                // resumes on the next frame's pass, whatever its type.
                default: return true;
            }
        }
        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.lastFrame == Time.frameCount) continue;
                if (co.owner == null) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        // ---- destroy

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.enabledLive) { c.enabledLive = false; Send(c, "OnDisable"); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) { c.awoken = false; Send(c, "OnDestroy"); }
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
                }
                var p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform); else roots.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component comp)
            {
                if (comp.enabledLive) { comp.enabledLive = false; Send(comp, "OnDisable"); }
                if (comp.awoken && comp is MonoBehaviour) { comp.awoken = false; Send(comp, "OnDestroy"); }
                comp.destroyed = true;
                if (comp is MonoBehaviour mb) StopCoroutines(mb);
                comp.gameObject?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null)
                return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            var clone = Build(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component sc) CopyFields(sc, kv.Value, sc.GetType(), map, 0);
            foreach (var g in Subtree(clone)) g.asset = false;
            if (parent != null) { clone.transform.m_Parent = parent; parent.children.Add(clone.transform); }
            else roots.Add(clone);
            Refresh(clone);
            return (Object)map[original];
        }
        static GameObject Build(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true);
            go.activeRaw = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = Build(ch.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        // Copies what Unity serializes: public or [SerializeField] fields of plain values, object
        // references (remapped into the clone), arrays and lists of those, and [Serializable] classes.
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!Copyable(f.FieldType, depth)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
        }
        static bool Copyable(Type t, int depth)
        {
            if (depth > 7) return false;
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays or lists whose elements are themselves arrays or lists are still copied here,
            // though Unity does not serialize such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0], depth + 1);
            return SerializableClass(t);
        }
        /// <summary>
        /// Because UnityEvent types are excluded, event fields are not copied at all: the clone
        /// keeps whatever its own initializer built, so persistent listeners do not carry over as
        /// they do in Unity.
        /// </summary>
        static bool SerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(UnityEventBase).IsAssignableFrom(t)
            && !(t.Namespace ?? "").StartsWith("System");
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null reference to a [Serializable] class stays null in the clone, whereas Unity's
            // serialization gives such a field a fresh default instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            object n;
            // The copy takes the value's runtime type, so a subclass stored in a base-typed field
            // survives, which Unity's default serialization (without SerializeReference) does not
            // keep.
            try { n = Activator.CreateInstance(v.GetType(), true); }
            catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(v.GetType()); }
            CopyFields(v, n, v.GetType(), map, depth + 1);
            return n;
        }

        // ---- host reset

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            WebJob.pending.Clear();
            Assets.Clear();
            PlayerPrefs.Reload();
            Time.Restart();
            Input.Clear();
            Application.Clear();
            EventSystems.EventSystem.current = null;
        }
    }
}
