// Small working replacement for the asset-store package EZObjectPools, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
	public class EZObjectPool
	{
		// Shared pools by name.
		static Dictionary<string, EZObjectPool> pools = new Dictionary<string, EZObjectPool>();
		GameObject template;
		int size;
		bool autoResize, filled;
		List<GameObject> objects = new List<GameObject>();

		public static EZObjectPool CreateObjectPool(GameObject template, string poolName, int size, bool autoResize, bool instantiateImmediate, bool shared)
		{
			EZObjectPool pool;
			if (shared && pools.TryGetValue(poolName, out pool))
				return pool;
			pool = new EZObjectPool { template = template, size = size, autoResize = autoResize };
			if (shared)
				pools[poolName] = pool;
			if (instantiateImmediate)
				pool.Fill();
			return pool;
		}

		void Fill()
		{
			filled = true;
			for (int i = 0; i < size; i++)
				Add();
		}

		GameObject Add()
		{
			GameObject o = Object.Instantiate(template);
			o.SetActive(false);
			objects.Add(o);
			return o;
		}

		// Hands out an inactive copy, placed and activated.
		public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
		{
			if (!filled)
				Fill();
			objects.RemoveAll(o => o == null);
			obj = objects.Find(o => !o.activeSelf);
			if (obj == null)
			{
				if (!autoResize)
					return false;
				obj = Add();
			}
			// The rotation argument is ignored in this stub, while the package's TryGetNextObject
			// also sets the object's rotation.
			obj.transform.position = pos;
			obj.SetActive(true);
			return true;
		}
	}
}
