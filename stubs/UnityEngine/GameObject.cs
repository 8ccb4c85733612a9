// Stand-in for the Unity engine's GameObject.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // An active object of that name.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // Calls that method, public or not, on each component that has one; text is converted to its parameter type.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Unlike Unity, which sends only to MonoBehaviours, every component here is tried, the
            // Transform included.
            foreach (var component in components.ToArray())
                received |= Engine.Call(component, methodName, value);
            if (!received)
                Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Kill takes effect at once, children and components included, whereas Unity's Destroy
        /// finishes after the current update loop.
        /// </summary>
        internal override void Kill()
        {
            base.Kill();
            Engine.objects.Remove(this);
            foreach (var child in Engine.objects.Where(o => o.transform.parent == transform).ToArray())
                child.Kill();
            foreach (var component in components.ToArray())
                component.Kill();
        }
    }
}
