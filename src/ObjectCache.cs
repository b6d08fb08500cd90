using System;
using UnityEngine;

/// <summary>
/// One pool of Spawner: cacheSize copies of prefab, made inactive by Initialize. Spawner.Spawn
/// takes the next free one; when all are out, the one taken longest ago is taken back.
/// </summary>
[Serializable]
public class ObjectCache {

	public GameObject prefab;
	public int cacheSize = 10;

	GameObject[] objects;
	int cacheIndex;

	public void Initialize() {
		objects = new GameObject[cacheSize];
		for (int i = 0; i < cacheSize; i++) {
			objects[i] = UnityEngine.Object.Instantiate(prefab);
			objects[i].SetActive(false);
			objects[i].name = prefab.name + i;
		}
	}

	public GameObject GetNextObjectInCache() {
		for (int i = 0; i < cacheSize; i++) {
			GameObject obj = objects[(cacheIndex + i) % cacheSize];
			if (!obj.activeSelf) {
				cacheIndex = (cacheIndex + i + 1) % cacheSize;
				return obj;
			}
		}
		GameObject oldest = objects[cacheIndex];
		cacheIndex = (cacheIndex + 1) % cacheSize;
		return oldest;
	}
}
