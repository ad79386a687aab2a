// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects, components, Destroy, Instantiate and the lifecycle calls that Host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if(!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// The object goes at the end of the frame once t seconds of scaled time have passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject root = (target is Component) ? ((Component)target).gameObject : (GameObject)target;
			root.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			// Only components are gathered here, so FindObjectsOfType<GameObject>() gives an empty
			// array, while Unity returns the active GameObjects.
			return Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}

		public static GameObject Instantiate(GameObject original) {
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		/// <summary>
		/// Copies the object, its children and components; a field of a copied component that
		/// pointed into the original points into the copy. The copy wakes as it is active.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Object clone in map.Values) {
				if(clone is Component && !(clone is Transform)) {
					Remap((Component)clone, map);
				}
			}
			if(copy.activeInHierarchy) {
				Host.Activate(copy, true);
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name, original.transform.GetType());
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.CopyFrom(original.transform);
			copy.transform.SetParentRaw(parent);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach(Component component in original.components.Skip(1)) {
				// MemberwiseClone copies every field, private and unserialized ones included,
				// while Unity's Instantiate carries over only serialized fields.
				var clone = (Component)component.MemberwiseClone();
				if(clone is MonoBehaviour) {
					((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
				}
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach(Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void Remap(Component component, Dictionary<Object, Object> map) {
			for(Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(component);
					if(value is Object && map.ContainsKey((Object)value)) {
						field.SetValue(component, map[(Object)value]);
					} else if(value is Object[]) {
						var array = (Array)((Array)value).Clone();
						for(int i = 0; i < array.Length; i++) {
							var item = (Object)array.GetValue(i);
							if(!ReferenceEquals(item, null) && map.ContainsKey(item)) {
								array.SetValue(map[item], i);
							}
						}
						field.SetValue(component, array);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroy;

		public bool activeSelf { get; internal set; } = true;

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Given typeof(RectTransform), the object gets a RectTransform as its transform.
		/// </summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Host.objects.Add(this);
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach(Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type))) {
				Attach((Component)Activator.CreateInstance(type));
			}
		}

		Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour && activeInHierarchy) {
				Host.Wake((MonoBehaviour)component);
			}
			return component;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Attach(new T());
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Depth first through this object and its active children.
		/// </summary>
		public T GetComponentInChildren<T>() {
			if(!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			foreach(Transform child in transform.children) {
				if(found != null) {
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T GetComponentInParent<T>() {
			// Activity is not checked, so a component on an inactive object or parent is returned;
			// Unity's GetComponentInParent passes over inactive objects unless includeInactive is
			// true.
			T found = GetComponent<T>();
			if(found == null && transform.parent != null) {
				found = transform.parent.gameObject.GetComponentInParent<T>();
			}
			return found;
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) {
				Host.Activate(this, value);
			}
		}

		/// <summary>
		/// This object and those below it; with activeOnly, not below a child that is inactive itself.
		/// </summary>
		internal IEnumerable<GameObject> Subtree(bool activeOnly = false) {
			return new[] { this }.Concat(transform.children.ToList().Where(child => !activeOnly || child.gameObject.activeSelf).SelectMany(child => child.gameObject.Subtree(activeOnly)));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>() {
			return gameObject.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Host.invokes.RemoveAll(invocation => invocation.target == this && invocation.method == methodName);
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		/// <summary>
		/// Calls the named method, private ones included, if the script has it; an exception is
		/// logged and the frame goes on, as in Unity.
		/// </summary>
		internal void Send(string methodName, params object[] args) {
			string key = GetType().FullName + "." + methodName;
			MethodInfo method;
			if(!methods.TryGetValue(key, out method)) {
				method = methods[key] = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if(method == null) {
				return;
			}
			try {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			} catch(TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
