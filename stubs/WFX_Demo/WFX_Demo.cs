// Stands in for the WFX effects pack demo controller: spawnParticle makes a copy of the chosen particle prefab.
using UnityEngine;

public class WFX_Demo : MonoBehaviour
{
	public GameObject[] ParticleExamples;
	public int exampleIndex;

	public GameObject spawnParticle () {
		return Instantiate(ParticleExamples[exampleIndex]) as GameObject;
	}
}
