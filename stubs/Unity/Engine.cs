// Stand-in for Unity's player loop (internal): the scene's objects, message calls found by reflection,
// Start/Update/FixedUpdate/OnGUI, Invoke, coroutines, tweens, Instantiate and the deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static bool loading;
        internal static int frame;
        internal static float dt, time, timeScale = 1;
        internal static List<Transform> roots = new();
        internal static List<MonoBehaviour> behaviours = new(), pending = new();
        internal static List<(MonoBehaviour b, string name, float due)> invokes = new();
        internal static List<Coroutine> coroutines = new();
        internal static List<DG.Tweening.Tweener> tweens = new();
        internal static List<Object> toDestroy = new();
        static readonly Dictionary<(Type, string), MethodInfo> cache = new();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MethodInfo Method(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethod(name, All | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return cache[(type, name)] = m;
        }

        internal static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null) Run(() => { if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e) b.StartCoroutine(e); });
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.Alive || !m.go.activeInHierarchy) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (!m.on || m.enCalled || !m.Alive || !m.go.activeInHierarchy) return;
            m.enCalled = true;
            Call(m, "OnEnable");
            if (!m.started && !pending.Contains(m)) pending.Add(m);
        }

        internal static void Sleep(MonoBehaviour m, bool stopCoroutines)
        {
            if (stopCoroutines) m.StopAllCoroutines();
            if (m.enCalled) { m.enCalled = false; Call(m, "OnDisable"); }
        }

        internal static void Propagate(GameObject g, bool active)
        {
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray()) if (active) Wake(m); else Sleep(m, true);
            foreach (var k in g.tr.kids.ToArray()) if (k.go.on && k.go.activeInHierarchy == active) Propagate(k.go, active);
        }

        internal static void Frame()
        {
            frame++;
            // Every frame counts as a fixed 1/60 s scaled by timeScale in this stub, whereas Unity
            // measures the real time elapsed.
            dt = timeScale / 60f;
            time += dt;
            RunStarts();
            // FixedUpdate runs exactly once per frame here; Unity runs it on its own fixed
            // timestep, zero or several times per frame.
            Each("FixedUpdate");
            Each("Update");
            foreach (var i in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(i);
                var m = i.b.Alive ? Method(i.b.GetType(), i.name) : null;
                if (m != null) Run(() => m.Invoke(i.b, BindingFlags.DoNotWrapExceptions, null, null, null));
                else if (i.b.Alive) Console.Error.WriteLine($"Trying to Invoke method: {i.b.GetType().Name}.{i.name} couldn't be called.");
            }
            Resume(false);
            foreach (var t in tweens.ToArray()) Run(() => { if (!t.Step(dt)) tweens.Remove(t); });
            // This stub never sends LateUpdate, unlike Unity, which calls it after Update every
            // frame.
            Each("OnGUI");
            Resume(true);
            while (toDestroy.Count > 0) { var l = toDestroy.ToArray(); toDestroy.Clear(); foreach (var o in l) DestroyNow(o); }
            behaviours.RemoveAll(b => !b.Alive);
        }

        internal static void RunStarts()
        {
            while (pending.Count > 0)
            {
                var l = pending.ToArray();
                pending.Clear();
                foreach (var m in l) if (m.enCalled && !m.started && m.Alive) { m.started = true; Call(m, "Start"); }
            }
        }

        static void Each(string msg)
        {
            foreach (var m in behaviours.ToArray()) if (m.started && m.enCalled && m.Alive) Call(m, msg);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e)
        {
            if (!b.Alive || !b.go.activeInHierarchy)
            {
                Console.Error.WriteLine($"Coroutine couldn't be started because the game object '{b.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = e };
            c.stack.Push(e);
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            c.eof = false; c.frame = frame; c.until = 0;
            try
            {
                while (true)
                {
                    var e = c.stack.Peek();
                    if (!e.MoveNext()) { c.stack.Pop(); if (c.stack.Count == 0) return false; continue; }
                    if (e.Current is WaitForSeconds w) c.until = time + w.seconds;
                    else if (e.Current is WaitForEndOfFrame) c.eof = true;
                    else if (e.Current is IEnumerator n) { c.stack.Push(n); continue; }
                    return true;
                }
            }
            catch (Exception x) { Console.Error.WriteLine(x); return false; }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.stopped || !c.owner.Alive) { coroutines.Remove(c); continue; }
                if (c.eof != endOfFrame || !endOfFrame && (c.frame == frame || time < c.until)) continue;
                if (!Step(c)) coroutines.Remove(c);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o.Alive) return;
            switch (o)
            {
                case GameObject g:
                    if (g.activeInHierarchy) Propagate(g, false);
                    Kill(g);
                    g.tr.Siblings.Remove(g.tr);
                    break;
                // Destroying a Transform is silently ignored here, whereas Unity refuses it with
                // an error message.
                case Transform: break;
                case Component c:
                    if (c is MonoBehaviour m) { Sleep(m, true); if (m.awoken) Call(m, "OnDestroy"); }
                    c.go.comps.Remove(c);
                    c.dead = true;
                    break;
                default: o.dead = true; break;
            }
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g.comps) { if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy"); c.dead = true; }
            g.dead = true;
            foreach (var k in g.tr.kids) Kill(k.go);
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is not GameObject && original is not Component) return (T)original.Raw();
            var map = new Dictionary<Object, Object>();
            var g = Copy(original as GameObject ?? ((Component)(Object)original).go, map);
            g.nm += "(Clone)";
            foreach (var c in map.Values.OfType<Component>().ToArray()) Remap(c, map);
            g.tr.parentT = parent;
            g.tr.Siblings.Add(g.tr);
            if (g.activeInHierarchy) Propagate(g, true);
            return (T)map[original];
        }

        static GameObject Copy(GameObject o, Dictionary<Object, Object> map)
        {
            var g = (GameObject)o.Raw();
            map[o] = g;
            g.comps = new();
            foreach (var c in o.comps)
            {
                var k = (Component)c.Raw();
                k.go = g;
                k.OnCopied();
                map[c] = k;
                g.comps.Add(k);
                if (k is MonoBehaviour m) behaviours.Add(m);
            }
            g.tr = (Transform)map[o.tr];
            foreach (var kid in o.tr.kids) { var cg = Copy(kid.go, map); cg.tr.parentT = g.tr; g.tr.kids.Add(cg.tr); }
            return g;
        }

        // Re-points references into the original hierarchy to the copies, as Unity does; lists and
        // arrays of the scripts' own fields are copied rather than shared.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && !f.IsInitOnly) f.SetValue(c, Map(f.GetValue(c), map, t.Assembly != typeof(Engine).Assembly));
        }

        static object Map(object v, Dictionary<Object, Object> map, bool deep)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            bool list = v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);
            if (!deep || !(v is Array { Rank: 1 } || list)) return v;
            var l = (IList)v;
            var n = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
            for (int i = 0; i < l.Count; i++) if (list) n.Add(Map(l[i], map, false)); else n[i] = Map(l[i], map, false);
            return n;
        }
    }
}
