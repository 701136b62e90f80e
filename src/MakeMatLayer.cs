/*
 * Logs the render queue of each of seven assigned materials once on Awake, labelled by field name,
 * so their relative draw order can be read from the console. An unassigned material throws at its
 * line and stops the logs after it.
 */
using UnityEngine;

public class MakeMatLayer : MonoBehaviour {

	public Material zhuziMat;
	public Material anquanquMat;
	public Material anquanquBianyuanMat;

    public Material weixianquMat;
    public Material weixianquBianyuanMat;

    public Material ballMat;
    public Material ballParMat;

	void Awake()
	{
        Debug.Log("zhuziMat " + zhuziMat.renderQueue);
        Debug.Log("anquanquMat " + anquanquMat.renderQueue);
        Debug.Log("anquanquBianyuanMat " + anquanquBianyuanMat.renderQueue);
        Debug.Log("weixianquMat " + weixianquMat.renderQueue);
        Debug.Log("weixianquBianyuanMat " + weixianquBianyuanMat.renderQueue);
        Debug.Log("ballMat " + ballMat.renderQueue);
        Debug.Log("ballParMat " + ballParMat.renderQueue);
	}
}
