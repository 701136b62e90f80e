/*
 * Statically batches the meshes under this GameObject as soon as it wakes.
 */
using UnityEngine;

public class CombineStatic : MonoBehaviour {

	void Awake () {
		StaticBatchingUtility.Combine (gameObject);
	}
}
