/*
 * Billboards a particle renderer's mesh: Awake gives the renderer its own copy of the mesh and
 * keeps the original vertices, and each camera render rotates those vertices to face that camera.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour {
	
	Mesh mesh;
	Vector3[] vertices;
	Vector3[] rvertices;
	
	void Awake() {
		mesh = (Mesh)Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		
		vertices = new Vector3[mesh.vertices.Length];
		for(int i = 0; i < vertices.Length; i++)
			vertices[i] = mesh.vertices[i];
		rvertices = new Vector3[vertices.Length];
	}
	
	void OnWillRenderObject() {
		if(mesh == null || Camera.current == null) return;
		Quaternion camRot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion irot = Quaternion.Inverse(transform.rotation);

		for(int i = 0; i < rvertices.Length; i++) {
			rvertices[i] = camRot * vertices[i];
			// The inverse of this object's rotation cancels the transform's own rotation, so only
			// the camera's orientation remains.
			rvertices[i] = irot * rvertices[i];
		}
		
		mesh.vertices = rvertices;
	}
}
