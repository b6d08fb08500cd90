/*
 * Object pool. Awake registers the static instance and prepares every ObjectCache. Spawn reuses a
 * cached instance when the prefab has a cache and otherwise instantiates one, and Destroy hides
 * pooled objects instead of destroying them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour 
{
	[NonSerialized]
	public static Spawner spawner;
	public ObjectCache[] caches;
	
	public Hashtable activeCachedObjects;

	public virtual void Awake () 
	{
		spawner = this;
		int cacheCount = 0;

		for (int i = 0; i < caches.Length; i++) 
		{
			caches[i].Initialize();
			cacheCount += caches[i].cacheSize;
		}

		// Sized up front from the sum of all cache sizes.
		activeCachedObjects = new Hashtable(cacheCount);
	}

	public static GameObject Spawn (GameObject prefab, Vector3 position, Quaternion rotation) 
	{
		ObjectCache cache = null;

		if (spawner) 
		{
			for (int i = 0; i < spawner.caches.Length; i++) 
			{
				// There is no break, so if two caches share a prefab the last one is used.
				if (spawner.caches[i].prefab == prefab)
					cache = spawner.caches[i];
			}
		}

		// No caches found, instantiate new object
		if (cache == null) 
			return UnityEngine.Object.Instantiate<GameObject>(prefab, position, rotation);

		// Otherwise find the next free object in the cache
		GameObject cachedGameObject = cache.GetNextObjectInCache();
		cachedGameObject.transform.position = position;
		cachedGameObject.transform.rotation = rotation;
		cachedGameObject.SetActiveRecursively(true);
		// Pooled objects stay keys of this table, and the value only says whether they are
		// currently out.
		spawner.activeCachedObjects[cachedGameObject] = true;
		return cachedGameObject;
	}

	public static void Destroy (GameObject objectToDestroy) 
	{
		// Hide cached object
		if (spawner && spawner.activeCachedObjects.ContainsKey(objectToDestroy)) 
		{
			// Because keys are never removed, a pooled object passed here again is deactivated
			// again rather than destroyed.
			objectToDestroy.SetActiveRecursively(false);
			spawner.activeCachedObjects[objectToDestroy] = false;
		}
		else
		{
			// Destroy normal object
			UnityEngine.Object.Destroy(objectToDestroy);
		}
	}

	public virtual void Main () {}
}
