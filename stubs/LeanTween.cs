// Stand-in for the LeanTween tween library: real tweens stepped each frame by Host.Step; Bezier path helper.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these seven ease types exist here, whereas LeanTween defines many more, such as
/// easeOutQuad.
/// </summary>
public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutBounce, easeOutElastic, easeSpring }

public class LTDescr
{
	internal GameObject go;
	internal int kind, loop;
	internal float time, delay, applied;
	internal double passed;
	internal Vector3 from, to;
	internal Action<float> onF;
	internal Action<Vector3> onV;
	internal Action done;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool begun, dead;
	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
	public LTDescr setDelay(float d) { delay = d; return this; }
	public LTDescr setLoopPingPong() { loop = 2; return this; }
	public LTDescr setLoopClamp() { loop = 1; return this; }
	public LTDescr setOnComplete(Action a) { done = a; return this; }
}

public static class LeanTween
{
	const int CALL = 0, MOVE = 1, MOVEL = 2, SCALE = 3, VALF = 4, VALV = 5, ROT = 6, ROTADD = 7;
	static List<LTDescr> all = new List<LTDescr>();
	static LTDescr Add(GameObject g, int k, Vector3 to, float t) { var d = new LTDescr { go = g, kind = k, to = to, time = t }; all.Add(d); return d; }
	public static LTDescr move(GameObject g, Vector3 to, float t) => Add(g, MOVE, to, t);
	public static LTDescr moveLocal(GameObject g, Vector3 to, float t) => Add(g, MOVEL, to, t);
	public static LTDescr scale(GameObject g, Vector3 to, float t) => Add(g, SCALE, to, t);
	public static LTDescr rotate(GameObject g, Vector3 to, float t) => Add(g, ROT, to, t);
	public static LTDescr rotateAround(GameObject g, Vector3 axis, float add, float t) => Add(g, ROTADD, new Vector3(0, 0, add * axis.normalized.z), t);
	public static LTDescr rotateAroundLocal(GameObject g, Vector3 axis, float add, float t) => rotateAround(g, axis, add, t);
	public static LTDescr value(GameObject g, Action<float> cb, float from, float to, float t)
	{
		var d = Add(g, VALF, new Vector3(to, 0, 0), t);
		d.from = new Vector3(from, 0, 0);
		d.onF = cb;
		return d;
	}
	public static LTDescr value(GameObject g, Action<Vector3> cb, Vector3 from, Vector3 to, float t)
	{
		var d = Add(g, VALV, to, t);
		d.from = from;
		d.onV = cb;
		return d;
	}
	public static LTDescr delayedCall(float t, Action a) => delayedCall(null, t, a);
	public static LTDescr delayedCall(GameObject g, float t, Action a) { var d = Add(g, CALL, Vector3.zero, t); d.done = a; return d; }
	public static void cancel(GameObject g) { foreach (var d in all) if (ReferenceEquals(d.go, g)) d.dead = true; all.RemoveAll(d => d.dead); }
	/// <summary>
	/// Draws nothing here, whereas LeanTween's version draws the curve with gizmo lines.
	/// </summary>
	public static void drawBezierPath(Vector3 a, Vector3 b, Vector3 c, Vector3 d) { }
	internal static void Clear() => all.Clear();

	public static void Update(float dt)
	{
		foreach (var d in all.ToArray())
		{
			if (d.dead) continue;
			if (!(d.go is null) && d.go.destroyed) { d.dead = true; continue; }
			d.passed += dt;
			double l = d.passed - d.delay;
			if (l < -1e-5) continue;
			var tr = d.go is null ? null : d.go.transform;
			if (!d.begun)
			{
				d.begun = true;
				if (d.kind == MOVE) d.from = tr.position;
				else if (d.kind == MOVEL) d.from = tr.localPosition;
				else if (d.kind == SCALE) d.from = tr.localScale;
				else if (d.kind == ROT) { d.from = tr.eulerAngles; d.to = new Vector3(0, 0, d.from.z + Mathf.DeltaAngle(d.from.z, d.to.z)); }
			}
			double p = d.time <= 0 ? 1 : Math.Max(0, l) / d.time;
			bool end = d.loop == 0 && (d.time <= 0 || l >= d.time - 1e-5);
			int cyc = 0;
			if (d.loop > 0 && d.time > 0)
			{
				cyc = (int)Math.Floor(p);
				p -= cyc;
				if (d.loop == 2 && (cyc & 1) == 1) p = 1 - p;
			}
			else p = end ? 1 : Math.Min(p, 1);
			float e = Ease(d.ease, (float)p);
			var v = e == 1 ? d.to : d.from + (d.to - d.from) * e;
			Delegate cb = d.kind == VALF ? d.onF : d.kind == VALV ? (Delegate)d.onV : null;
			bool ok = true;
			try
			{
				switch (d.kind)
				{
					case MOVE: tr.position = v; break;
					case MOVEL: tr.localPosition = v; break;
					case SCALE: tr.localScale = v; break;
					case VALF: d.onF?.Invoke(v.x); break;
					case VALV: d.onV?.Invoke(v); break;
					case ROT: tr.eulerAngles = new Vector3(0, 0, v.z); break;
					case ROTADD:
						float tot = d.to.z * ((d.loop == 1 ? cyc : 0) + e);
						tr.Rotate(Vector3.forward, tot - d.applied);
						d.applied = tot;
						break;
				}
			}
			catch (Exception x) { Host.Error(cb == null ? "LeanTween.Update" : cb.Method.DeclaringType?.Name + "." + cb.Method.Name, x); ok = false; }
			if (!ok || end) d.dead = true;
			if (ok && end && d.done != null) Host.Run(d.done);
		}
		all.RemoveAll(d => d.dead);
	}

	static float Ease(LeanTweenType k, float t)
	{
		const float P = Mathf.PI;
		switch (k)
		{
			case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * P / 2);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * P / 2);
			case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(t * P)) / 2;
			case LeanTweenType.easeSpring: return 1 - Mathf.Cos(t * P * 4.5f) * Mathf.Exp(-6 * t) * (1 - t);
			case LeanTweenType.easeOutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - .75f) * (2 * P / 3)) + 1;
			case LeanTweenType.easeOutBounce:
				const float n = 7.5625f, b = 2.75f;
				if (t < 1 / b) return n * t * t;
				if (t < 2 / b) { t -= 1.5f / b; return n * t * t + .75f; }
				if (t < 2.5f / b) { t -= 2.25f / b; return n * t * t + .9375f; }
				t -= 2.625f / b; return n * t * t + .984375f;
			default: return t;
		}
	}
}

// Cubic Bezier; points in the order (start, end handle, start handle, end).
public class LTBezierPath
{
	public Vector3[] pts;
	public float length;
	public LTBezierPath(Vector3[] pts)
	{
		this.pts = pts;
		var a = pts[0];
		for (int i = 1; i <= 64; i++) { var b = point(i / 64f); length += Vector3.Distance(a, b); a = b; }
	}
	public Vector3 point(float t)
	{
		t = Mathf.Clamp01(t);
		float u = 1 - t;
		return pts[0] * (u * u * u) + pts[2] * (3 * u * u * t) + pts[1] * (3 * u * t * t) + pts[3] * (t * t * t);
	}
}

namespace Lean
{
	public static class LeanInfo { }
}
