// Stand-in for the Unity engine's player loop and scene loading (the engine is not here): the host's part. Load builds a
// scene from its root component types by filling their serialized fields through reflection; Frame runs one frame;
// Unity's messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, and those a test sends) are called
// by reflection, and an exception in one is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandInHost
{
	/// <summary>
	/// Runs the game without Unity: resets, loads scenes, runs frames and sends Unity messages.
	/// </summary>
	public static class Host
	{
		private const BindingFlags c_declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly List<Object> s_objects = new List<Object>();
		private static readonly Dictionary<Type, Object> s_shared = new Dictionary<Type, Object>();
		private static readonly Dictionary<string, Object> s_named = new Dictionary<string, Object>();
		private static GameObject s_prefab;
		private static readonly List<Object> s_loaded = new List<Object>();
		private static readonly List<Behaviour> s_toStart = new List<Behaviour>();
		private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<Object> s_toDestroy = new List<Object>();
		private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static bool s_loading;
		private static int s_frame;

		/// <summary>
		/// The URLs given to Application.OpenURL, oldest first.
		/// </summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		/// <summary>
		/// Folder of the ScriptableObjects' JSON files.
		/// </summary>
		internal static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

		/// <summary>
		/// Forgets every object (the enabled behaviours get OnDisable first, and all compare equal to null from now on, as
		/// after a scene unload), coroutine and shared instance; Time goes back to 0; PlayerPrefs are read again from the
		/// new persistentDataPath; the ads service starts over.
		/// </summary>
		public static void Reset(string a_persistentDataPath)
		{
			foreach (Object t_object in s_objects.ToArray())
			{
				if (t_object is Component t_component)
				{
					Disable(t_component, true);
				}
			}
			foreach (Object t_object in s_objects)
			{
				t_object.m_destroyed = true;
			}
			s_objects.Clear();
			s_shared.Clear();
			s_named.Clear();
			s_loaded.Clear();
			s_toStart.Clear();
			s_coroutines.Clear();
			s_toDestroy.Clear();
			s_loading = false;
			s_frame = 0;
			Time.s_time = 0;
			Time.s_deltaTime = 0;
			Application.s_persistentDataPath = a_persistentDataPath;
			PlayerPrefs.Reload();
			OpenedUrls.Clear();
			RenderTexture.active = null;
			UnityEngine.Monetization.Monetization.Reset();
		}

		/// <summary>
		/// Loads a scene: the shared instance of each root type (made on its own GameObject unless an earlier Load made
		/// it), first set from Data/<TypeName>.json when that file exists, then with every null serialized field filled
		/// (see Fill); a field named in data by an asset name with its own Data/<name>.json gets that asset or prefab
		/// (see GetNamed); then Awake on all the new objects, OnEnable on the
		/// active ones, Start on all. Returns the roots in order.
		/// </summary>
		public static List<Component> Load(params Type[] a_rootComponentTypes)
		{
			s_loading = true;
			List<Component> t_roots = new List<Component>();
			foreach (Type t_type in a_rootComponentTypes)
			{
				t_roots.Add((Component)GetShared(t_type));
			}
			s_loading = false;
			Object[] t_loaded = s_loaded.ToArray();
			s_loaded.Clear();
			foreach (Object t_object in t_loaded)
			{
				if (t_object is not Component t_component)
				{
					Call(t_object, "Awake");
				}
				else if (!t_component.m_awoken && t_component.m_gameObject.activeInHierarchy)
				{
					t_component.m_awoken = true;
					Call(t_component, "Awake");
				}
			}
			foreach (Object t_object in t_loaded)
			{
				if (t_object is not Component t_component)
				{
					Call(t_object, "OnEnable");
				}
				else if (t_component.m_awoken)
				{
					Enable(t_component);
				}
			}
			StartPending();
			return t_roots;
		}

		/// <summary>
		/// One frame: Time moves on; Start on the behaviours that have not had it; Update; the coroutines due (after
		/// yield null, a WaitForSeconds that has passed, or a routine waited on that has ended); LateUpdate; the
		/// coroutines waiting for the end of the frame; then the objects given to Destroy go.
		/// </summary>
		public static void Frame(float a_deltaTime = 1f / 30f)
		{
			s_frame++;
			Time.s_time += a_deltaTime;
			Time.s_deltaTime = a_deltaTime;
			StartPending();
			Broadcast("Update");
			StepCoroutines(false);
			Broadcast("LateUpdate");
			StepCoroutines(true);
			Object[] t_toDestroy = s_toDestroy.ToArray();
			s_toDestroy.Clear();
			foreach (Object t_object in t_toDestroy)
			{
				DestroyNow(t_object);
			}
		}

		/// <summary>
		/// Frames of a_deltaTime until a_seconds have passed.
		/// </summary>
		public static void Run(float a_seconds, float a_deltaTime = 1f / 30f)
		{
			int t_frames = (int)Math.Ceiling(a_seconds / a_deltaTime - 1e-4);
			for (int i = 0; i < t_frames; i++)
			{
				Frame(a_deltaTime);
			}
		}

		/// <summary>
		/// The first live object of that type (oldest first), or null.
		/// </summary>
		public static T Find<T>() where T : Object
		{
			foreach (Object t_object in s_objects)
			{
				if (t_object is T t_found && !t_object.m_destroyed)
				{
					return t_found;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls a Unity message (OnTriggerEnter2D, OnCollisionEnter2D, OnApplicationPause...) on the component as the
		/// engine would: a method of that name, public or not, taking the arguments or none.
		/// </summary>
		public static void SendMessage(Component a_target, string a_unityMessage, params object[] a_args)
		{
			Call(a_target, a_unityMessage, a_args);
		}

		#region ENGINE_SIDE

		internal static void Register(Object a_object)
		{
			s_objects.Add(a_object);
		}

		private static void Forget(Object a_object)
		{
			a_object.m_destroyed = true;
			s_objects.Remove(a_object);
		}

		/// <summary>
		/// A new component or ScriptableObject: while a scene loads its messages wait for the end of the fill, otherwise
		/// it gets Awake and OnEnable now (a component only once its GameObject is active) and Start before its first
		/// Update.
		/// </summary>
		internal static void OnCreated(Object a_object)
		{
			if (a_object is Component t_part && IsPrefabPart(t_part.m_gameObject.m_transform))
			{
				return;
			}
			if (s_loading)
			{
				s_loaded.Add(a_object);
			}
			else if (a_object is Component t_component)
			{
				Wake(t_component);
			}
			else
			{
				Call(a_object, "Awake");
				Call(a_object, "OnEnable");
			}
		}

		private static bool IsPrefabPart(Transform a_transform)
		{
			return a_transform is not null && (ReferenceEquals(a_transform.m_gameObject, s_prefab) || IsPrefabPart(a_transform.m_parent));
		}

		internal static void OnActiveChanged(GameObject a_gameObject)
		{
			if (s_loading)
			{
				return;
			}
			bool t_active = a_gameObject.activeInHierarchy;
			foreach (Component t_component in a_gameObject.m_components.ToArray())
			{
				if (!t_active)
				{
					Disable(t_component, true);
				}
				else if (t_component.m_awoken)
				{
					Enable(t_component);
				}
				else
				{
					Wake(t_component);
				}
			}
			foreach (Transform t_child in a_gameObject.m_transform.m_children.ToArray())
			{
				if (t_child.m_gameObject.m_activeSelf)
				{
					OnActiveChanged(t_child.m_gameObject);
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour a_behaviour)
		{
			if (s_loading || !a_behaviour.m_awoken)
			{
				return;
			}
			if (a_behaviour.enabled)
			{
				Enable(a_behaviour);
			}
			else
			{
				Disable(a_behaviour, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour a_owner, IEnumerator a_routine)
		{
			Coroutine t_coroutine = new Coroutine(a_owner, a_routine);
			s_coroutines.Add(t_coroutine);
			Step(t_coroutine);
			return t_coroutine;
		}

		private static void StopCoroutines(MonoBehaviour a_owner)
		{
			foreach (Coroutine t_coroutine in s_coroutines)
			{
				if (ReferenceEquals(t_coroutine.m_owner, a_owner))
				{
					t_coroutine.m_done = true;
				}
			}
		}

		internal static void DestroyLater(Object a_object)
		{
			if (!s_toDestroy.Contains(a_object))
			{
				s_toDestroy.Add(a_object);
			}
		}

		/// <summary>
		/// A GameObject goes with its children and components; each component gets OnDisable (if enabled) and OnDestroy.
		/// </summary>
		internal static void DestroyNow(Object a_object)
		{
			if (a_object is null || a_object.m_destroyed)
			{
				return;
			}
			if (a_object is GameObject t_gameObject)
			{
				foreach (Transform t_child in t_gameObject.m_transform.m_children.ToArray())
				{
					DestroyNow(t_child.m_gameObject);
				}
				t_gameObject.m_transform.SetParentInternal(null);
				foreach (Component t_component in t_gameObject.m_components)
				{
					Retire(t_component);
				}
			}
			else if (a_object is Component t_component)
			{
				Retire(t_component);
				t_component.m_gameObject.m_components.Remove(t_component);
			}
			Forget(a_object);
		}

		internal static Camera MainCamera()
		{
			foreach (Object t_object in s_objects)
			{
				if (t_object is Camera t_camera && t_camera.enabled && t_camera.m_gameObject.activeInHierarchy && t_camera.m_gameObject.tag == "MainCamera")
				{
					return t_camera;
				}
			}
			GameObject t_gameObject = new GameObject("Main Camera");
			t_gameObject.tag = "MainCamera";
			return t_gameObject.AddComponent<Camera>();
		}

		/// <summary>
		/// The object a JSON string names for a field of type a_type: the shared instance when it names a ScriptableObject
		/// or game component type that fits, else a blank placeholder of a_type with that name (a game component's fields
		/// filled as in Load).
		/// </summary>
		internal static Object Resolve(string a_name, Type a_type)
		{
			Type t_named = FindType(a_name);
			if (t_named != null && a_type.IsAssignableFrom(t_named) && IsShared(t_named) && !t_named.IsAbstract)
			{
				return GetShared(t_named);
			}
			string t_path = Path.Combine(DataFolder, a_name + ".json");
			if ((a_type == typeof(GameObject) || a_type == typeof(Mesh) || typeof(ScriptableObject).IsAssignableFrom(a_type) && !a_type.IsAbstract) && File.Exists(t_path))
			{
				return GetNamed(a_name, a_type, t_path);
			}
			Object t_blank = Blank(a_type, a_name, null);
			if (t_blank is Component && IsShared(a_type))
			{
				Fill(t_blank);
			}
			return t_blank;
		}

		/// <summary>
		/// A named asset with its own data file, made once: a data asset or mesh filled from it, or a prefab, whose file
		/// lists its game components ({"components": ["TypeName", ...]}); a prefab's components get no Unity messages
		/// (its copies from Instantiate do).
		/// </summary>
		private static Object GetNamed(string a_name, Type a_type, string a_path)
		{
			if (s_named.TryGetValue(a_name, out Object t_named) && !t_named.m_destroyed)
			{
				return t_named;
			}
			if (a_type == typeof(GameObject))
			{
				GameObject t_prefab = new GameObject(a_name);
				s_prefab = t_prefab;
				s_named[a_name] = t_prefab;
				foreach (string t_component in Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(a_path))["components"].Values<string>())
				{
					Fill(t_prefab.AddComponent(FindType(t_component)));
				}
				s_prefab = null;
				return t_prefab;
			}
			Object t_asset = a_type == typeof(Mesh) ? new Mesh() : ScriptableObject.CreateInstance(a_type);
			t_asset.name = a_name;
			s_named[a_name] = t_asset;
			JsonUtility.FromJsonOverwrite(File.ReadAllText(a_path), t_asset);
			Fill(t_asset);
			return t_asset;
		}

		#endregion //ENGINE_SIDE

		#region LOADING

		/// <summary>
		/// ScriptableObjects and game components (defined outside this assembly) have one instance in the scene.
		/// </summary>
		private static bool IsShared(Type a_type)
		{
			return typeof(ScriptableObject).IsAssignableFrom(a_type) || typeof(Component).IsAssignableFrom(a_type) && a_type.Assembly != typeof(Object).Assembly;
		}

		private static Object GetShared(Type a_type)
		{
			if (s_shared.TryGetValue(a_type, out Object t_shared) && !t_shared.m_destroyed)
			{
				return t_shared;
			}
			t_shared = typeof(ScriptableObject).IsAssignableFrom(a_type) ? ScriptableObject.CreateInstance(a_type) : new GameObject().AddComponent(a_type);
			t_shared.name = a_type.Name;
			s_shared[a_type] = t_shared;
			string t_path = Path.Combine(DataFolder, a_type.Name + ".json");
			if (File.Exists(t_path))
			{
				JsonUtility.FromJsonOverwrite(File.ReadAllText(t_path), t_shared);
			}
			Fill(t_shared);
			return t_shared;
		}

		/// <summary>
		/// Every null serialized field of the game's classes gets an object: a UnityEngine.Object field one made by Make,
		/// a list or array of them one element, a list or array of anything else an empty one. Strings, values and
		/// other classes are left alone.
		/// </summary>
		private static void Fill(Object a_owner)
		{
			for (Type t_type = a_owner.GetType(); t_type.Assembly != typeof(Object).Assembly; t_type = t_type.BaseType)
			{
				foreach (FieldInfo t_field in t_type.GetFields(c_declared))
				{
					if (!JsonUtility.IsSerialized(t_field) || t_field.GetValue(a_owner) != null)
					{
						continue;
					}
					Type t_fieldType = t_field.FieldType;
					Type t_element = JsonUtility.ElementType(t_fieldType);
					if (typeof(Object).IsAssignableFrom(t_fieldType))
					{
						t_field.SetValue(a_owner, Make(t_fieldType, t_field.Name, a_owner));
					}
					else if (t_element != null)
					{
						Object t_item = typeof(Object).IsAssignableFrom(t_element) ? Make(t_element, t_field.Name, a_owner) : null;
						IList t_list = t_fieldType.IsArray ? Array.CreateInstance(t_element, t_item is null ? 0 : 1) : (IList)Activator.CreateInstance(t_fieldType);
						if (t_item is not null && t_fieldType.IsArray)
						{
							t_list[0] = t_item;
						}
						else if (t_item is not null)
						{
							t_list.Add(t_item);
						}
						t_field.SetValue(a_owner, t_list);
					}
				}
			}
		}

		/// <summary>
		/// The shared instance for a ScriptableObject or game component type, else a blank one; null for an abstract
		/// type.
		/// </summary>
		private static Object Make(Type a_type, string a_name, Object a_owner)
		{
			if (a_type.IsAbstract)
			{
				return null;
			}
			return IsShared(a_type) ? GetShared(a_type) : Blank(a_type, a_name, a_owner as Component);
		}

		/// <summary>
		/// A new object of a_type named a_name; a GameObject or engine component is on a new GameObject, under a_parent's
		/// when given. Null for an abstract type or an asset type that needs constructor arguments.
		/// </summary>
		private static Object Blank(Type a_type, string a_name, Component a_parent)
		{
			if (a_type.IsAbstract)
			{
				return null;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(a_type))
			{
				ScriptableObject t_asset = ScriptableObject.CreateInstance(a_type);
				t_asset.name = a_name;
				return t_asset;
			}
			if (a_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(a_type))
			{
				GameObject t_gameObject = new GameObject(a_name);
				if (a_parent is not null)
				{
					t_gameObject.m_transform.SetParentInternal(a_parent.m_gameObject.m_transform);
				}
				if (a_type == typeof(GameObject))
				{
					return t_gameObject;
				}
				return t_gameObject.AddComponent(a_type);
			}
			if (a_type.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}
			Object t_blank = (Object)Activator.CreateInstance(a_type);
			t_blank.name = a_name;
			return t_blank;
		}

		/// <summary>
		/// The UnityEngine.Object type of that (short) name in this assembly or one that uses it, or null.
		/// </summary>
		private static Type FindType(string a_name)
		{
			if (!s_types.TryGetValue(a_name, out Type t_type))
			{
				Assembly t_stubs = typeof(Object).Assembly;
				string t_stubsName = t_stubs.GetName().Name;
				t_type = AppDomain.CurrentDomain.GetAssemblies()
					.Where((Assembly t_assembly) => t_assembly == t_stubs || t_assembly.GetReferencedAssemblies().Any((AssemblyName t_reference) => t_reference.Name == t_stubsName))
					.SelectMany((Assembly t_assembly) => t_assembly.GetTypes())
					.FirstOrDefault((Type t_candidate) => t_candidate.Name == a_name && typeof(Object).IsAssignableFrom(t_candidate));
				s_types[a_name] = t_type;
			}
			return t_type;
		}

		#endregion //LOADING

		#region MESSAGES_AND_COROUTINES

		private static void Wake(Component a_component)
		{
			if (a_component.m_awoken || !a_component.m_gameObject.activeInHierarchy)
			{
				return;
			}
			a_component.m_awoken = true;
			Call(a_component, "Awake");
			Enable(a_component);
		}

		private static void Enable(Component a_component)
		{
			if (a_component is Behaviour t_behaviour && t_behaviour.enabled && !t_behaviour.m_enableSent && !t_behaviour.m_destroyed && t_behaviour.m_gameObject.activeInHierarchy)
			{
				t_behaviour.m_enableSent = true;
				Call(t_behaviour, "OnEnable");
				if (!t_behaviour.m_started && !s_toStart.Contains(t_behaviour))
				{
					s_toStart.Add(t_behaviour);
				}
			}
		}

		/// <summary>
		/// Coroutines stop when the GameObject goes inactive, not when the behaviour is disabled, as in Unity.
		/// </summary>
		private static void Disable(Component a_component, bool a_stopCoroutines)
		{
			if (a_component is Behaviour t_behaviour && t_behaviour.m_enableSent)
			{
				t_behaviour.m_enableSent = false;
				Call(t_behaviour, "OnDisable");
			}
			if (a_stopCoroutines && a_component is MonoBehaviour t_monoBehaviour)
			{
				StopCoroutines(t_monoBehaviour);
			}
		}

		private static void Retire(Component a_component)
		{
			Disable(a_component, true);
			if (a_component.m_awoken)
			{
				Call(a_component, "OnDestroy");
			}
			Forget(a_component);
		}

		/// <summary>
		/// Start on each enabled, active behaviour waiting for it, including those made meanwhile.
		/// </summary>
		private static void StartPending()
		{
			bool t_started = true;
			while (t_started)
			{
				t_started = false;
				foreach (Behaviour t_behaviour in s_toStart.ToArray())
				{
					if (t_behaviour.m_destroyed)
					{
						s_toStart.Remove(t_behaviour);
					}
					else if (t_behaviour.m_enableSent)
					{
						s_toStart.Remove(t_behaviour);
						t_behaviour.m_started = true;
						t_started = true;
						Call(t_behaviour, "Start");
					}
				}
			}
		}

		private static void Broadcast(string a_message)
		{
			foreach (Object t_object in s_objects.ToArray())
			{
				if (t_object is Behaviour t_behaviour && t_behaviour.m_started && t_behaviour.m_enableSent)
				{
					Call(t_behaviour, a_message);
				}
			}
		}

		private static void StepCoroutines(bool a_endOfFrame)
		{
			foreach (Coroutine t_coroutine in s_coroutines.ToArray())
			{
				if (t_coroutine.m_done || t_coroutine.m_endOfFrame != a_endOfFrame)
				{
					continue;
				}
				bool t_due = t_coroutine.m_waitFor != null ? t_coroutine.m_waitFor.m_done : t_coroutine.m_frame < s_frame && Time.s_time >= t_coroutine.m_resumeTime;
				if (a_endOfFrame || t_due)
				{
					Step(t_coroutine);
				}
			}
			s_coroutines.RemoveAll((Coroutine t_coroutine) => t_coroutine.m_done);
		}

		/// <summary>
		/// Runs the routine to its next yield and notes what it waits for; anything but WaitForSeconds,
		/// WaitForEndOfFrame, a Coroutine or an IEnumerator (started as a nested routine) waits one frame.
		/// </summary>
		private static void Step(Coroutine a_coroutine)
		{
			try
			{
				if (!a_coroutine.m_routine.MoveNext())
				{
					a_coroutine.m_done = true;
					return;
				}
			}
			catch (Exception t_exception)
			{
				Debug.LogException(t_exception);
				a_coroutine.m_done = true;
				return;
			}
			object t_yield = a_coroutine.m_routine.Current;
			a_coroutine.m_frame = s_frame;
			a_coroutine.m_resumeTime = t_yield is WaitForSeconds t_wait ? Time.s_time + t_wait.m_seconds : 0;
			a_coroutine.m_endOfFrame = t_yield is WaitForEndOfFrame;
			a_coroutine.m_waitFor = t_yield as Coroutine ?? (t_yield is IEnumerator t_nested ? StartCoroutine(a_coroutine.m_owner, t_nested) : null);
		}

		/// <summary>
		/// A routine returned by the message (an IEnumerator Start, say) runs as a coroutine.
		/// </summary>
		private static void Call(Object a_target, string a_message, object[] a_args = null)
		{
			if (a_target.m_destroyed)
			{
				return;
			}
			MethodInfo t_method = FindMethod(a_target.GetType(), a_message, a_args == null ? 0 : a_args.Length);
			if (t_method == null)
			{
				return;
			}
			try
			{
				object t_result = t_method.Invoke(a_target, t_method.GetParameters().Length == 0 ? null : a_args);
				if (t_result is IEnumerator t_routine && a_target is MonoBehaviour t_owner)
				{
					StartCoroutine(t_owner, t_routine);
				}
			}
			catch (TargetInvocationException t_exception)
			{
				Debug.LogException(t_exception.InnerException);
			}
		}

		/// <summary>
		/// The most derived method of that name taking no parameters or a_count of them.
		/// </summary>
		private static MethodInfo FindMethod(Type a_type, string a_name, int a_count)
		{
			if (!s_methods.TryGetValue((a_type, a_name, a_count), out MethodInfo t_method))
			{
				for (Type t_type = a_type; t_type != null && t_method == null; t_type = t_type.BaseType)
				{
					t_method = t_type.GetMethods(c_declared).FirstOrDefault((MethodInfo t_candidate) => t_candidate.Name == a_name && !t_candidate.IsGenericMethod
						&& (t_candidate.GetParameters().Length == 0 || t_candidate.GetParameters().Length == a_count));
				}
				s_methods[(a_type, a_name, a_count)] = t_method;
			}
			return t_method;
		}

		#endregion //MESSAGES_AND_COROUTINES
	}
}
