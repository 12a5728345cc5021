// Stand-in for the Unity engine, not Unity itself: objects, components and Instantiate's copies, as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Copy(original, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Copy(original, position);
		}

		// takes effect at the end of the step
		public static void Destroy(Object obj) {
			Engine.destroyed.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.live.SelectMany(go => go.components).OfType<T>().ToArray();
		}

		// copies the whole object; references to the original's own parts point at the copy's
		private static Object Copy(Object original, Vector3? position) {

			GameObject src 	= original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = (GameObject)src.MemberwiseClone();
			var map 		= new Dictionary<Object, Object> { { src, copy } };

			copy.active 	= copy.awoken = copy.started = false;
			copy.components = src.components.Select(comp => (Component)(map[comp] = (Object)comp.MemberwiseClone())).ToList();

			foreach(Component comp in copy.components) {
				for(Type t = comp.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(f.GetValue(comp) is Object value && map.TryGetValue(value, out Object own)) {
							f.SetValue(comp, own);
						}
					}
				}
			}

			if(position != null) {
				copy.transform.position = position.Value;
			}
			copy.SetActive(true);

			return map[original];
		}
	}

	public class GameObject : Object {

		public int layer;

		internal bool active, awoken, started;
		internal List<Component> components = new List<Component>();

		// an object starts inactive, as a prefab or as a scene object being loaded: SetActive(true) awakes it
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T comp = new T { gameObject = this };
			components.Add(comp);
			return comp;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {

			if(value == active) {
				return;
			}

			active = value;
			if(!value) {
				Engine.live.Remove(this);
				return;
			}

			Engine.live.Add(this);
			if(!awoken) {
				awoken = true;
				Engine.Send(this, "Awake");
				Engine.starting.Add(this);
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		// the scene keeps each object's parts on the object itself
		public T GetComponentInChildren<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}

namespace UnityEngine.UI {

	// the scripts name the namespace; none of its types is used
	internal class Text {
	}
}
