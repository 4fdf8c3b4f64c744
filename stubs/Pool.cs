// Stand-in for the PathologicalGames pool manager: named pools that spawn and reuse prefab copies.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager { public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>(); }

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<Transform> prefabs = new List<Transform>();
		List<Transform> idle = new List<Transform>();
		Dictionary<Transform, string> source = new Dictionary<Transform, string>();

		void Awake() { PoolManager.Pools[poolName] = this; }

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			idle.RemoveAll(x => x == null);
			var t = idle.Find(x => source.TryGetValue(x, out var n) && n == prefabName);
			if (t != null) idle.Remove(t);
			else
			{
				var p = prefabs.Find(x => x != null && x.gameObject.name == prefabName);
				if (p == null) throw new ArgumentException("pool " + poolName + " has no prefab " + prefabName);
				t = (Transform)Instantiate(p, pos, rot);
				source[t] = prefabName;
			}
			t.SetParent(transform);
			t.position = pos;
			t.rotation = rot;
			t.gameObject.SetActive(true);
			foreach (var c in t.GetComponentsInChildren<MonoBehaviour>(true)) Host.Call(c, "OnSpawned");
			return t;
		}

		/// <summary>
		/// Sends no OnDespawned here, unlike the PoolManager library, which broadcasts it.
		/// </summary>
		public void Despawn(Transform t)
		{
			t.gameObject.SetActive(false);
			if (!idle.Contains(t)) idle.Add(t);
		}

	}
}
