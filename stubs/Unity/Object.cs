// Stand-in for Unity's UnityEngine.Object, Component, Behaviour, MonoBehaviour and Animator:
// Unity's null rule, Instantiate/Destroy, and the scripts' side of the life cycle (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal string nm = "";
        internal bool dead;
        internal virtual bool Alive => !dead;

        public string name
        {
            get => this is Component c && c.go is not null ? c.go.nm : nm;
            set { if (this is Component c && c.go is not null) c.go.nm = value; else nm = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || !a.Alive, bn = b is null || !b.Alive;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Raw() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null);
        /// <summary>
        /// worldPositionStays is ignored in this stub, unlike Unity, which uses it to keep or drop
        /// the world position when parenting.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => Engine.Instantiate(original, parent);
        public static void Destroy(Object obj) { if (obj is not null) Engine.toDestroy.Add(obj); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool Alive => !dead && go is not null;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && Alive && go.activeInHierarchy) { if (value) Engine.Wake(m); else Engine.Sleep(m, false); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enCalled, started;
        internal override void OnCopied() { awoken = enCalled = started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.ForEach(c => { if (c.owner == this && c.routine == routine) c.stopped = true; });
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => { if (c.owner == this) c.stopped = true; });
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Animator : Behaviour
    {
        internal string state;
        internal Dictionary<string, bool> bools = new();
        internal override void OnCopied() => bools = new(bools);
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Rebind() { state = null; bools.Clear(); }
    }
}
