// Stand-in for Unity's GameObject, Transform and RectTransform: a scene tree with no rendering.
// The scene is not written, so Find/GetChild/GameObject.Find/GetComponent make blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> comps = new();
        internal Transform tr;
        internal bool on = true;

        internal GameObject(string name, Transform parent)
        {
            nm = name;
            tr = new RectTransform { go = this };
            comps.Add(tr);
            tr.parentT = parent;
            tr.Siblings.Add(tr);
        }

        public string tag { get; set; } = "Untagged";
        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => on;
        public bool activeInHierarchy => !dead && on && (tr.parentT is null || tr.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (on == value || dead) return;
            bool was = activeInHierarchy;
            on = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            UnityPlayer.Player.Made(c);
            if (c is MonoBehaviour m) { Engine.behaviours.Add(m); if (!Engine.loading && activeInHierarchy) Engine.Wake(m); }
            return c;
        }

        /// <summary>
        /// A missing component is added and returned in this stub, unlike Unity, which returns
        /// null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return (T)(object)AddComponent(typeof(T));
        }

        public T GetComponentInChildren<T>() => Find<T>(this) is T t && t is not null ? t : GetComponent<T>();
        static T Find<T>(GameObject g) => g.comps.OfType<T>().Concat(g.tr.kids.Select(k => Find<T>(k.go))).FirstOrDefault(x => x is not null);

        internal IEnumerable<GameObject> Tree() => tr.kids.SelectMany(k => k.go.Tree()).Prepend(this);
        static IEnumerable<GameObject> Active() => Engine.roots.SelectMany(r => r.go.Tree()).Where(g => g.activeInHierarchy);

        /// <summary>
        /// A name or tag that no active object has gives a new root object in this stub, unlike
        /// Unity, which returns null.
        /// </summary>
        public static GameObject Find(string name) => Active().FirstOrDefault(g => g.nm == name) ?? new GameObject(name, null);
        public static GameObject FindGameObjectWithTag(string tag)
            => Active().FirstOrDefault(g => g.tag == tag) ?? new GameObject(tag, null) { tag = tag };
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> kids = new();
        internal Vector3 euler;
        internal List<Transform> Siblings => parentT is null ? Engine.roots : parentT.kids;
        internal override void OnCopied() => kids = new();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public int childCount => kids.Count;

        public void Rotate(float x, float y, float z) => euler = Vector3.Add(euler, new Vector3(x, y, z));
        // Unity moves by world units. The scene's UI lies on a screen-space camera canvas, where with the
        // default camera (orthographic size 5) one world unit spans Screen.height / 10 canvas units.
        public void Translate(Vector3 translation) => localPosition = Vector3.Add(localPosition, translation * (Screen.height / 10f));
        public void SetAsLastSibling() { Siblings.Remove(this); Siblings.Add(this); }

        /// <summary>
        /// An index past the last child adds blank children up to it in this stub, unlike Unity,
        /// which throws.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (kids.Count <= index) new GameObject("Child" + kids.Count, this);
            return kids[index];
        }

        /// <summary>
        /// A path part with no matching child is created in this stub, unlike Unity, where a path
        /// that does not match gives null.
        /// </summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                t = t.kids.FirstOrDefault(k => k.go.nm == part) ?? new GameObject(part, t).tr;
            return t;
        }

        public void SetParent(Transform parent)
        {
            bool was = go.activeInHierarchy;
            Siblings.Remove(this);
            parentT = parent;
            Siblings.Add(this);
            if (was != go.activeInHierarchy) Engine.Propagate(go, !was);
        }

        IEnumerator IEnumerable.GetEnumerator() => kids.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; internal set; }
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
