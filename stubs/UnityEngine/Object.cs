// Stand-in for the Unity engine's object model: Object, Component, Transform, Behaviour, MonoBehaviour
// and Collider, with the members that the scripts call.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // True while it exists and is not destroyed.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // With t, after t seconds of scaled time.
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.DestroyLater(obj, t);
            else
                obj.Kill();
        }

        internal virtual void Kill() => destroyed = true;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
            Engine.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in Engine.coroutines.Where(c => c.owner == this))
                coroutine.done = true;
        }
    }
}
