// Stand-in for the Unity engine runtime: objects, game objects, components, transforms, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		internal Object Copy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object o, Vector3 p, Quaternion r) => Host.Clone(o, p, r);
		public static T Instantiate<T>(T o) where T : Object => (T)Host.Clone(o, null, null);
		/// <summary>
		/// DestroyImmediate here runs OnDisable but never OnDestroy, unlike Unity, which calls
		/// both.
		/// </summary>
		public static void DestroyImmediate(Object o) => Host.Kill(o);
		public static T FindObjectOfType<T>() where T : Object => Host.Active().OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, prefab;
		public Transform transform { get; }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Host.objects.Add(this);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par is null || transform.par.gameObject.activeInHierarchy);
		public void SetActive(bool v) { if (active == v) return; active = v; Host.Activate(Host.Tree(this)); }
		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponentsInChildren<T>(bool inactive = false) =>
			Host.Tree(this).Where(g => inactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			comps.Add(c);
			if (!prefab) Host.Activate(new List<GameObject> { this });
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started, live;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool inactive = false) => gameObject.GetComponentsInChildren<T>(inactive);
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator e) => Host.StartCo(this, e);
	}

	/// <summary>
	/// Only one z angle is kept per transform here, unlike Unity, which stores full 3D rotations,
	/// so the x and y of any Euler angles or rotation that is set are dropped.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 lp, ls = Vector3.one;
		internal float lz;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		internal float angle => lz + (par is null ? 0 : par.angle);
		static float D(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
		static Vector3 Rot(Vector3 v, float deg)
		{
			float r = deg * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
		public Transform parent { get => par; set => SetParent(value); }
		public void SetParent(Transform p)
		{
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			float wa = angle;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			position = wp;
			lz = wa - (p is null ? 0 : p.angle);
			ls = Div(ws, p is null ? Vector3.one : p.lossyScale);
			Host.Activate(Host.Tree(gameObject));
		}
		public Vector3 position { get => par is null ? lp : par.TransformPoint(lp); set => lp = par is null ? value : par.InverseTransformPoint(value); }
		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 lossyScale => par is null ? ls : Vector3.Scale(ls, par.lossyScale);
		public Vector3 eulerAngles { get => new Vector3(0, 0, Mathf.Repeat(angle, 360)); set => lz = value.z - (par is null ? 0 : par.angle); }
		public Quaternion rotation { get => Quaternion.Euler(0, 0, angle); set => eulerAngles = value.eulerAngles; }
		public Quaternion localRotation { get => Quaternion.Euler(0, 0, lz); set => lz = value.eulerAngles.z; }
		public Vector3 forward => Vector3.forward;
		/// <summary>
		/// Only the axis z component is used, so rotating about x or y does nothing here, unlike
		/// Unity.
		/// </summary>
		public void Rotate(Vector3 axis, float a) => lz += a * axis.z;
		public Vector3 TransformPoint(Vector3 p)
		{
			var q = Rot(Vector3.Scale(p, ls), lz) + lp;
			return par is null ? q : par.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			var q = Rot((par is null ? w : par.InverseTransformPoint(w)) - lp, -lz);
			return Div(q, ls);
		}
	}

	public class WaitForSeconds { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> st = new Stack<IEnumerator>();
		internal float until;
		internal int frame;
		internal bool done;
		internal Coroutine wait;
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute { internal Type type; public RequireComponent(Type t) { type = t; } }
}
