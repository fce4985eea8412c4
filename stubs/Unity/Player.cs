// Player control (not part of Unity): what the host and the tests call to do Unity's own part,
// loading the scene with its managers, running frames and reporting the texts that change.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Player
    {
        static readonly ConcurrentQueue<Action> posted = new();
        public static event Action<Component, string> TextChanged;
        public static HashSet<KeyCode> KeysHeld { get; } = new();
        // Where PlayerPrefs are kept between starts (none: in memory, cleared at each scene load).
        public static string PrefsFile { get => PlayerPrefs.file; set => PlayerPrefs.file = value; }
        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }
        public static IEnumerable<MonoBehaviour> Behaviours => Engine.behaviours.Where(b => b != null);
        public static string AnimatorState(Animator a) => a.state;
        public static bool AnimatorBool(Animator a, string name) => a.bools.TryGetValue(name, out var v) && v;
        public static CP.ProChart.ChartData2D ChartValues(CP.ProChart.LineChart c) => c.values;
        public static string PathOf(Transform t) => t.parentT is null ? t.name : PathOf(t.parentT) + "/" + t.name;

        // The object at a path as PathOf prints it; "name#2" is the second of the siblings so named.
        // A missing one is made blank, as Transform.Find makes it.
        public static GameObject Find(string path)
        {
            Transform t = null;
            foreach (var part in path.Split('/'))
            {
                var m = Regex.Match(part, @"^(.*?)(?:#([1-9]\d*))?$");
                int n = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
                var same = (t is null ? Engine.roots : t.kids).Where(x => x.go.nm == m.Groups[1].Value).ToList();
                t = same.Count >= n ? same[n - 1] : new GameObject(m.Groups[1].Value, t).tr;
            }
            return t.go;
        }

        // Hands an action (e.g. a network event) to the next frame; safe from any thread.
        public static void Post(Action a) => posted.Enqueue(a);

        public static void RunFrame()
        {
            while (posted.TryDequeue(out var a)) Engine.Run(a);
            Engine.Frame();
        }

        internal static void SetText(Component c, ref string field, string value)
        {
            value ??= "";
            if (field == value) return;
            field = value;
            if (c.Alive && c.go.activeInHierarchy) TextChanged?.Invoke(c, value);
        }

        public static void LoadScene(string sceneName, Assembly assembly, Action beforeAwake = null)
        {
            foreach (var r in Engine.roots.ToArray()) Engine.DestroyNow(r.go);
            Engine.roots.Clear();
            Engine.behaviours.Clear(); Engine.pending.Clear(); Engine.invokes.Clear();
            Engine.coroutines.Clear(); Engine.tweens.Clear(); Engine.toDestroy.Clear();
            posted.Clear(); PlayerPrefs.Load(); KeysHeld.Clear(); InputField.focused = null;
            Engine.frame = 0; Engine.time = Engine.dt = 0; Engine.timeScale = 1;
            UnityEngine.SceneManagement.SceneManager.active = sceneName;

            const BindingFlags S = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var types = assembly.GetTypes()
                .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                .Where(t => new[] { "instance", "Instance" }.Any(n => t.GetField(n, S) != null || t.GetProperty(n, S) != null))
                .OrderBy(t => t.Name != "Managers").ThenBy(t => t.Name, StringComparer.Ordinal).ToList();
            Engine.loading = true;
            made = null;
            var scene = new Dictionary<Type, Component>();
            try
            {
                foreach (var t in types) scene[t] = new GameObject(t.Name, null).AddComponent(t);
                made = scene;
                foreach (var t in types) Fill(made[t]);
            }
            finally { Engine.loading = false; }
            beforeAwake?.Invoke();
            foreach (var t in types) Engine.Propagate(made[t].gameObject, true);
            Engine.RunStarts();
        }

        // The scene's managers, once made; the fields of their types point at them.
        static Dictionary<Type, Component> made;
        static readonly HashSet<Type> filling = new();
        // The lengths that the scene gives some arrays; the others get 64 slots.
        static readonly Dictionary<string, int> lengths = new() { ["MoneyTopHu.topHuElement"] = 7 };

        // A script's component that the engine makes (a prefab's or a placeholder's) comes with its
        // fields set, as a prefab's does; a type that is being filled already stays blank.
        internal static void Made(Component c)
        {
            var t = c.GetType();
            if (made == null || t.Assembly == typeof(Player).Assembly || !filling.Add(t)) return;
            try { Fill(c); }
            finally { filling.Remove(t); }
        }

        // Fills the serialized fields that are null, as Unity deserialises a scene: engine objects get
        // blank placeholders named after the field, arrays and lists of them 64 each unless the scene
        // gives another length.
        static void Fill(Component owner)
        {
            foreach (var f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(owner) != null) continue;
                var t = f.FieldType;
                bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                var e = t.IsArray ? t.GetElementType() : list ? t.GetGenericArguments()[0] : null;
                int n = e == null || !typeof(UnityEngine.Object).IsAssignableFrom(e) ? 0
                    : lengths.TryGetValue(owner.GetType().Name + "." + f.Name, out var k) ? k : 64;
                if (t == typeof(string)) f.SetValue(owner, "");
                else if (t.IsArray && t.GetArrayRank() == 1)
                {
                    var a = Array.CreateInstance(e, n);
                    for (int i = 0; i < n; i++) a.SetValue(Make(e, $"{f.Name}[{i}]", owner), i);
                    f.SetValue(owner, a);
                }
                else if (list)
                {
                    var l = (IList)Activator.CreateInstance(t);
                    for (int i = 0; i < n; i++) l.Add(Make(e, $"{f.Name}[{i}]", owner));
                    f.SetValue(owner, l);
                }
                else if (Make(t, f.Name, owner) is { } v) f.SetValue(owner, v);
            }
        }

        static object Make(Type t, string name, Component owner)
        {
            if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsAbstract) return null;
            if (made.TryGetValue(t, out var m)) return m;
            if (t == typeof(GameObject)) return new GameObject(name, owner.transform);
            if (typeof(Transform).IsAssignableFrom(t)) return new GameObject(name, owner.transform).transform;
            if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name, owner.transform).AddComponent(t);
            var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
    }
}
