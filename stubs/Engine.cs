// Stand-in for the Unity 4 engine (namespace UnityEngine), part 1: the scene's objects, components and
// transforms, and the host's part (Host.Frame runs one frame of the scripts' messages). Not Unity: it
// holds only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
			{
				return !x == !y;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Destruction takes effect at once here, so the object is already null to later lines of
		/// the same call, unlike Unity, which delays it until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject)
			{
				((GameObject)o).Remove();
			}
			else if (o is Component && o)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
				{
					((MonoBehaviour)c).Disable();
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// Activating an object here sends no OnEnable, unlike Unity, which sends it to each
		/// enabled script that becomes active.
		/// </summary>
		public void SetActive(bool value)
		{
			if (!value && activeInHierarchy)
			{
				Disable();
			}
			active = value;
		}

		void Disable()
		{
			foreach (MonoBehaviour b in transform.GetComponentsInChildren<MonoBehaviour>())
			{
				b.Disable();
			}
		}

		internal void Remove()
		{
			if (activeInHierarchy)
			{
				Disable();
			}
			destroyed = true;
			scene.Remove(this);
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Remove();
			}
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return scene.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// Only Awake is sent, even on an inactive object, and OnEnable never is, unlike Unity,
		/// which holds Awake until the object is active and follows it with OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				(c as MonoBehaviour).Send("Awake");
			}
			return c;
		}

		/// <summary>
		/// A message that no script has does nothing here, unlike Unity, whose default option logs
		/// an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				b.Send(methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.GetComponent<Rigidbody>(); }
		}

		// The object and its active children, as Unity does without includeInactive.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Gather(transform, found);
			return found.ToArray();
		}

		static void Gather<T>(Transform t, List<T> found) where T : Component
		{
			if (t.gameObject.activeInHierarchy)
			{
				found.AddRange(t.gameObject.components.OfType<T>());
				foreach (Transform child in t.children)
				{
					Gather(child, found);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it false sends no OnDisable and setting it true sends no
		/// OnEnable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator steps;
			public string name;
			public float wakeTime;
			public int wakeFrame;
		}

		internal bool started;
		List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
		List<Routine> routines = new List<Routine>();

		// Calls a message by name, as Unity does; an exception is logged and the caller goes on.
		internal object Send(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				return m == null ? null : m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException, method);
				return null;
			}
		}

		void Log(Exception e, string method)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + GetType().Name + "." + method + ")");
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Step(new Routine { steps = routine });
		}

		public void StartCoroutine(string methodName)
		{
			Step(new Routine { steps = (IEnumerator)Send(methodName), name = methodName });
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.name == methodName);
		}

		// Runs a coroutine to its next yield; it wakes on a later frame, after any WaitForSeconds.
		void Step(Routine r)
		{
			routines.Remove(r);
			try
			{
				if (!r.steps.MoveNext())
				{
					return;
				}
			}
			catch (Exception e)
			{
				Log(e, r.name ?? "coroutine");
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.wakeTime = Time.time + (wait == null ? 0 : wait.seconds);
			r.wakeFrame = Time.frameCount + 1;
			routines.Add(r);
		}

		internal void RunDue()
		{
			foreach (KeyValuePair<float, string> call in invokes.ToArray())
			{
				if (call.Key <= Time.time)
				{
					invokes.Remove(call);
					Send(call.Value);
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (routines.Contains(r) && Time.frameCount >= r.wakeFrame && Time.time >= r.wakeTime)
				{
					Step(r);
				}
			}
		}

		internal void Disable()
		{
			if (enabled)
			{
				Send("OnDisable");
			}
			routines.Clear();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// As in Unity, a new parent keeps the child where it stands in the world.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion q = rotation;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = q;
			}
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Vector3 s = lossyScale, p = position;
				Vector3 x = rotation * new Vector3(s.x, 0, 0), y = rotation * new Vector3(0, s.y, 0), z = rotation * new Vector3(0, 0, s.z);
				Matrix4x4 m = new Matrix4x4();
				m.SetRow(0, new Vector4(x.x, y.x, z.x, p.x));
				m.SetRow(1, new Vector4(x.y, y.y, z.y, p.y));
				m.SetRow(2, new Vector4(x.z, y.z, z.z, p.z));
				m.SetRow(3, new Vector4(0, 0, 0, 1));
				return m;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale, p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
		}
	}

	// The host's part: runs the frames, and clears the scene between runs.
	public static class Host
	{
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Debug.lines.Clear();
			GUI.labels.Clear();
			MonoBehaviour[] all = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in all.Where(b => Runs(b) && !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			// FixedUpdate runs once per frame here, unlike Unity, which runs it on its own fixed
			// step, zero or more times a frame.
			Send(all, "FixedUpdate");
			foreach (Rigidbody body in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()))
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			Send(all, "Update");
			foreach (MonoBehaviour b in all.Where(b => b && b.gameObject.activeInHierarchy))
			{
				b.RunDue();
			}
			// OnGUI is sent once per frame here, unlike Unity, which sends it for each layout,
			// repaint and input event.
			Send(all, "OnGUI");
			Input.buttonDown = -1;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Send(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all.Where(b => Runs(b) && b.started))
			{
				b.Send(message);
			}
		}

		public static void Reset()
		{
			foreach (GameObject g in GameObject.scene.ToArray().Where(g => g.transform.parent == null))
			{
				g.Remove();
			}
			Time.time = 0;
			Time.timeScale = 1;
			Input.axes.Clear();
			Input.buttonDown = -1;
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = "";
			Application.openedURL = null;
			AudioListener.volume = 1;
			AndroidJavaClass.calls.Clear();
		}
	}
}
