// Stand-in for the Unity player loop: scene loading, frame stepping, messages, coroutines, Instantiate; plus the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<int> SceneBuilder;
		public static bool building;
		public static List<string> output = new List<string>(), errors = new List<string>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static bool inStep;
		internal static int pending = -1, frame;
		const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void Log(string line) { output.Add(line); Console.WriteLine(line); }
		internal static void Error(string where, Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			var s = "[error] " + where + ": " + e.Message;
			errors.Add(s);
			Log(s);
		}
		internal static void Run(Action a)
		{
			try { a(); } catch (Exception x) { Error(a.Method.DeclaringType?.Name + "." + a.Method.Name, x); }
		}

		public static void LoadScene(int index)
		{
			foreach (var g in objects.ToList()) if (g.transform.par is null) Kill(g);
			LeanTween.Clear();
			PathologicalGames.PoolManager.Pools.Clear();
			cos.RemoveAll(c => c.owner.destroyed);
			pending = -1;
			Application.loadedLevel = index;
			building = true;
			try { SceneBuilder?.Invoke(index); } finally { building = false; }
			Activate(objects.ToList());
			Log("[scene] " + index);
		}

		public static void Step(float dt = 1f / 60)
		{
			inStep = true;
			frame++;
			Time.frameCount = frame;
			Time.deltaTime = Time.smoothDeltaTime = dt;
			Time.time += dt;
			try
			{
				for (int n = 0; n < 20; n++)
				{
					var s = Live().Where(c => !c.started).ToList();
					if (s.Count == 0) break;
					foreach (var c in s) if (c.live && !c.started) { c.started = true; Call(c, "Start"); }
				}
				foreach (var c in Live().ToList()) if (c.live && c.started) Call(c, "Update");
				foreach (var co in cos.ToList()) Resume(co);
				cos.RemoveAll(c => c.done);
				foreach (var c in Live().ToList()) if (c.live && c.started) Call(c, "LateUpdate");
				LeanTween.Update(dt);
			}
			finally { inStep = false; }
			Input.Clear();
			if (pending >= 0) { int l = pending; pending = -1; LoadScene(l); }
		}

		public static void Wait(float seconds) { for (int n = (int)Math.Ceiling(seconds * 60 - 0.001); n > 0; n--) Step(); }

		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); cos.Clear();
			LeanTween.Clear();
			PathologicalGames.PoolManager.Pools.Clear();
			Input.Clear();
			MasterAudio.Reset();
			errors.Clear(); output.Clear();
			Time.time = 0; Time.deltaTime = Time.smoothDeltaTime = 1f / 60; Time.frameCount = frame = 0;
			pending = -1; inStep = building = false;
			Application.quit = false; Application.isPlaying = true; Application.loadedLevel = 0;
			Screen.width = 640; Screen.height = 960;
		}

		public static void MakePrefab(GameObject go)
		{
			foreach (var g in Tree(go)) { g.prefab = true; objects.Remove(g); foreach (var c in g.comps) c.live = false; }
		}

		public static IEnumerable<T> FindAll<T>() => objects.ToList().SelectMany(g => g.comps.OfType<T>()).ToList();

		internal static IEnumerable<Object> Active() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).ToList();
		static IEnumerable<MonoBehaviour> Live() => objects.SelectMany(g => g.comps).OfType<MonoBehaviour>().Where(c => c.live);

		internal static List<GameObject> Tree(GameObject g, List<GameObject> l = null)
		{
			l = l ?? new List<GameObject>();
			l.Add(g);
			foreach (var k in g.transform.kids) Tree(k.gameObject, l);
			return l;
		}

		// Awake for components now active in hierarchy, then OnEnable/OnDisable wherever the state changed.
		internal static void Activate(List<GameObject> gs)
		{
			if (building) return;
			foreach (var g in gs)
				if (!g.prefab && !g.destroyed)
					foreach (var c in g.comps.ToList())
						if (!c.awoken && !c.destroyed && g.activeInHierarchy) { c.awoken = true; if (c is MonoBehaviour) Call(c, "Awake"); }
			foreach (var g in gs)
				if (!g.prefab)
					foreach (var c in g.comps.ToList())
					{
						bool w = c.awoken && !c.destroyed && !g.destroyed && g.activeInHierarchy;
						if (w == c.live) continue;
						c.live = w;
						if (c is MonoBehaviour) Call(c, w ? "OnEnable" : "OnDisable");
					}
		}

		static Dictionary<(Type, string), MethodInfo> mcache = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type t, string m)
		{
			if (mcache.TryGetValue((t, m), out var r)) return r;
			for (var x = t; r == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				r = x.GetMethods(BF).FirstOrDefault(mi => mi.Name == m && mi.GetParameters().Length == 0);
			return mcache[(t, m)] = r;
		}
		internal static void Call(Component c, string m)
		{
			MethodInfo mi = Find(c.GetType(), m);
			if (mi == null) return;
			try { if (mi.Invoke(c, null) is IEnumerator e && c is MonoBehaviour mb) StartCo(mb, e); }
			catch (Exception x) { Error(c.GetType().Name + "." + m, x); }
		}
		internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e)
		{
			var co = new Coroutine { owner = m };
			co.st.Push(e);
			cos.Add(co);
			Advance(co);
			return co;
		}
		static void Resume(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			if (co.frame >= frame || (co.wait != null && !co.wait.done) || Time.time + 1e-4f < co.until) return;
			co.wait = null;
			Advance(co);
		}
		static void Advance(Coroutine co)
		{
			while (co.st.Count > 0)
			{
				var e = co.st.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x)
				{
					var n = e.GetType().Name;
					int a = n.IndexOf('<'), b = n.IndexOf('>');
					Error(co.owner.GetType().Name + "." + (a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n), x);
					co.done = true;
					return;
				}
				if (!more) { co.st.Pop(); continue; }
				co.frame = frame;
				co.until = 0;
				var y = e.Current;
				if (y is IEnumerator ie) { co.st.Push(ie); continue; }
				if (y is WaitForSeconds w) co.until = Time.time + w.s;
				else if (y is Coroutine c) co.wait = c;
				return;
			}
			co.done = true;
		}

		internal static void Kill(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				var t = Tree(g);
				foreach (var x in t)
					foreach (var c in x.comps.ToList()) Disable(c);
				foreach (var x in t)
				{
					foreach (var c in x.comps) c.destroyed = true;
					x.destroyed = true;
				}
				g.transform.par?.kids.Remove(g.transform);
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Component c)
			{
				// Destroying a Transform returns silently here, whereas Unity refuses and logs an
				// error.
				if (c is Transform) return;
				Disable(c);
				c.destroyed = true;
				c.gameObject.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Disable(Component c)
		{
			if (c.live) { c.live = false; if (c is MonoBehaviour) Call(c, "OnDisable"); }
		}

		// Instantiate: copies the hierarchy, re-points references inside it, then Awake/OnEnable the copies.
		internal static Object Clone(Object o, Vector3? p, Quaternion? r)
		{
			var src = o as GameObject ?? ((Component)o).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var list = new List<GameObject>();
			GameObject Copy(GameObject s, Transform par)
			{
				var g = new GameObject(s.name) { active = s.active };
				list.Add(g);
				map[s] = g;
				map[s.transform] = g.transform;
				var t = g.transform;
				t.lp = s.transform.lp; t.lz = s.transform.lz; t.ls = s.transform.ls;
				if (par != null) { t.par = par; par.kids.Add(t); }
				foreach (var c in s.comps.Where(c => !(c is Transform)))
				{
					// Every field is copied, private and non-serialized ones included, whereas
					// Unity's Instantiate copies only serialized fields and leaves the rest at
					// their initial values.
					var n = (Component)c.Copy();
					n.gameObject = g;
					n.awoken = n.started = n.live = false;
					g.comps.Add(n);
					map[c] = n;
				}
				foreach (var k in s.transform.kids.ToList()) Copy(k.gameObject, t);
				return g;
			}
			var root = Copy(src, null);
			root.name = src.name + "(Clone)";
			var rt = root.transform;
			rt.lp = src.transform.position;
			rt.lz = src.transform.angle;
			if (p.HasValue) rt.position = p.Value;
			if (r.HasValue) rt.rotation = r.Value;
			foreach (var g in list) foreach (var c in g.comps.Where(c => !(c is Transform))) Fix(c, map, 0);
			Activate(list);
			return o is GameObject ? root : (Object)map[o];
		}
		static Dictionary<Type, FieldInfo[]> fcache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type t)
		{
			if (fcache.TryGetValue(t, out var f)) return f;
			var l = new List<FieldInfo>();
			for (var x = t; x != null && x != typeof(Component) && x != typeof(object); x = x.BaseType) l.AddRange(x.GetFields(BF));
			return fcache[t] = l.ToArray();
		}
		static readonly MethodInfo mwc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static void Fix(object o, Dictionary<object, object> map, int d)
		{
			foreach (var f in Fields(o.GetType()))
			{
				var v = f.GetValue(o);
				var n = Map(v, map, d);
				if (!ReferenceEquals(n, v)) f.SetValue(o, n);
			}
		}
		static object Map(object v, Dictionary<object, object> map, int d)
		{
			switch (v)
			{
				case null: return null;
				case Delegate _: return null;
				case Object u: return map.TryGetValue(u, out var n) ? n : u;
				case Array a:
					var b = (Array)a.Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
						for (int i = 0; i < b.Length; i++) b.SetValue(Map(a.GetValue(i), map, d), i);
					return b;
			}
			var t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) l.Add(Map(x, map, d));
				return l;
			}
			// Nested Serializable class values are copied only three levels deep here, whereas
			// Unity's serializer goes to ten levels.
			if (d < 3 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				var c = mwc.Invoke(v, null);
				Fix(c, map, d + 1);
				return c;
			}
			return v;
		}
	}
}
