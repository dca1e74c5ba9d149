// Stand-in for the Unity engine (not Unity's code): scene objects, components and the scripts'
// lifecycle, with just the members the game's scripts call. Engine is the host's side: frames and
// scene loads, as Unity's player loop does them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// As in Unity, a destroyed object, or a component of one, compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			return isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		private static bool isNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.isDestroyed;
		}

		internal virtual bool isDestroyed
		{
			get { return false; }
		}

		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Engine.kept.Add((GameObject)obj);
		}

		/// <summary>
		/// Copies the object with its children and scripts into the scene. References inside the
		/// copy point at the copy's own objects, and the copies wake as Unity wakes them.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = copyObject(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (object component in copies.Values) {
				if (component is Component) {
					pointAtCopies(component, copies);
				}
			}
			Engine.roots.Add(copy);
			Engine.wake(copy);
			return copy as T;
		}

		private static GameObject copyObject(GameObject source, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.components) {
				if (component is Transform) {
					continue;
				}
				Component componentCopy = (Component)component.MemberwiseClone();
				componentCopy.gameObject = copy;
				if (componentCopy is MonoBehaviour) {
					((MonoBehaviour)componentCopy).awoken = false;
					((MonoBehaviour)componentCopy).started = false;
				}
				copy.components.Add(componentCopy);
				copies[component] = componentCopy;
			}
			foreach (Transform child in source.transform.children) {
				copyObject(child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		private static void pointAtCopies(object component, Dictionary<object, object> copies)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(component);
					if (value != null && copies.ContainsKey(value)) {
						field.SetValue(component, copies[value]);
					}
				}
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) {
				Engine.roots.Add(this);
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		internal bool destroyed;

		internal override bool isDestroyed
		{
			get { return destroyed; }
		}

		/// <summary>
		/// Marks the object and its children destroyed.
		/// </summary>
		internal void markDestroyed()
		{
			destroyed = true;
			foreach (Transform child in transform.children) {
				child.gameObject.markDestroyed();
			}
		}

		/// <summary>
		/// Active when it and its parents are, in the scene (a prefab never is).
		/// </summary>
		public bool activeInHierarchy
		{
			get {
				if (!activeSelf) {
					return false;
				}
				if (transform.parent != null) {
					return transform.parent.gameObject.activeInHierarchy;
				}
				return Engine.roots.Contains(this);
			}
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.wake(this);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components) {
				if (component is T) {
					return component as T;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method on every script of an active object, private ones too, and logs an
		/// error where none has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) {
				return;
			}
			if (!Engine.call(this, methodName, value)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.activeObjects()) {
				if (gameObject.name == name) {
					return gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject gameObject in Engine.activeObjects()) {
				if (gameObject.tag == tag) {
					return gameObject;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public new string name
		{
			get { return gameObject.name; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		internal override bool isDestroyed
		{
			get { return gameObject.destroyed; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				} else {
					Engine.roots.Remove(gameObject);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				} else {
					Engine.roots.Add(gameObject);
				}
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	/// <summary>
	/// The host's side of the engine: builds scenes, runs frames and applies what the scripts ask.
	/// </summary>
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string pendingScene;
		public static bool quitRequested;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		private static bool loading;

		/// <summary>
		/// Makes an object kept out of the scene, as a prefab asset is: never updated or found.
		/// </summary>
		public static GameObject prefab(string name)
		{
			return new GameObject(name, false);
		}

		/// <summary>
		/// Destroys the scene's objects, except those kept on load, builds the named scene and then
		/// wakes it, as Unity wakes a scene that its file has filled.
		/// </summary>
		public static void loadScene(string name)
		{
			foreach (GameObject root in roots.ToArray()) {
				if (!kept.Contains(root)) {
					roots.Remove(root);
					root.markDestroyed();
				}
			}
			pendingScene = null;
			loading = true;
			try {
				scenes[name]();
			} finally {
				loading = false;
			}
			foreach (GameObject root in roots.ToArray()) {
				wake(root);
			}
		}

		public static void frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.texts.Clear();
			foreach (MonoBehaviour script in activeScripts()) {
				if (!script.started && script.gameObject.activeInHierarchy) {
					script.started = true;
					invoke(script, "Start", null);
				}
			}
			foreach (string method in new string[] { "Update", "OnGUI" }) {
				foreach (MonoBehaviour script in activeScripts()) {
					if (script.started && script.gameObject.activeInHierarchy) {
						invoke(script, method, null);
					}
				}
			}
			Physics.checkTriggers();
			foreach (GameObject gameObject in destroyed) {
				if (gameObject.transform.parent != null) {
					gameObject.transform.parent.children.Remove(gameObject.transform);
				}
				roots.Remove(gameObject);
				kept.Remove(gameObject);
				gameObject.markDestroyed();
			}
			destroyed.Clear();
			if (pendingScene != null) {
				loadScene(pendingScene);
			}
		}

		public static List<GameObject> activeObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) {
				addActive(root, found);
			}
			return found;
		}

		private static void addActive(GameObject gameObject, List<GameObject> found)
		{
			if (!gameObject.activeSelf) {
				return;
			}
			found.Add(gameObject);
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				addActive(child.gameObject, found);
			}
		}

		public static List<T> activeComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in activeObjects()) {
				foreach (Component component in gameObject.components.ToArray()) {
					if (component is T) {
						found.Add(component as T);
					}
				}
			}
			return found;
		}

		private static List<MonoBehaviour> activeScripts()
		{
			return activeComponents<MonoBehaviour>();
		}

		/// <summary>
		/// Runs Awake, once, on the scripts of an object that has become active, and of its
		/// children.
		/// </summary>
		internal static void wake(GameObject gameObject)
		{
			if (loading || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component component in gameObject.components.ToArray()) {
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && !script.awoken) {
					script.awoken = true;
					invoke(script, "Awake", null);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				wake(child.gameObject);
			}
		}

		/// <summary>
		/// Calls the method on every script of the object that has it and tells whether any had.
		/// </summary>
		internal static bool call(GameObject gameObject, string methodName, object value)
		{
			bool found = false;
			foreach (Component component in gameObject.components.ToArray()) {
				if (component is MonoBehaviour && invoke((MonoBehaviour)component, methodName, value)) {
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// An exception in a script is logged and the frame goes on, as in Unity.
		/// </summary>
		private static bool invoke(MonoBehaviour script, string methodName, object value)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int parameters = method.GetParameters().Length;
					if (method.Name != methodName || parameters > 1 || (parameters == 1 && value == null)) {
						continue;
					}
					try {
						method.Invoke(script, parameters == 1 ? new object[] { value } : null);
					} catch (TargetInvocationException exception) {
						Debug.LogError(exception.InnerException);
					}
					return true;
				}
			}
			return false;
		}
	}
}
