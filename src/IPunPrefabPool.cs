/*
 * Interface for a pool that supplies GameObjects by prefab id and pose, and reclaims them.
 */
using UnityEngine;

public interface IPunPrefabPool
{
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
	void Destroy(GameObject gameObject);
}
