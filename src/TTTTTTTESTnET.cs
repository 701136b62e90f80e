/*
 * Logs the sorting order of the assigned particle system's renderer once at start, and throws if
 * ps is unassigned.
 */
using UnityEngine;

public class TTTTTTTESTnET : MonoBehaviour
{
    public ParticleSystem ps;
    private string passClipName = "xiaQiu";
    private string cwClipName = "shunShiZhen";
    private string ccwClipName = "niShiZhen";
    private string idleClipName = "Take 001";

	void Start ()
    {
        Debug.Log(ps.renderer.sortingOrder);
	}
}
