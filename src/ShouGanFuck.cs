/*
 * Debug confirm handler that parses four label texts into gravity strength, the ball's start and
 * end drag, and the platform's rotate speed, and sets the maximum speed 20 above that.
 */
using UnityEngine;

public class ShouGanFuck : MonoBehaviour
{
    public UILabel para01;
    public UILabel para02;
    public UILabel para03;
    public UILabel para04;

    public PlatformControl pc;

    public void ClickComfirm()
    {
        Physics.gravity = -Vector3.up * float.Parse(para01.text);
        Ball.Instance.startDrag = float.Parse(para02.text);
        Ball.Instance.endDrag = float.Parse(para03.text);
        pc.rotateSpeed = float.Parse(para04.text);
        pc.maxRotateSpeed = pc.rotateSpeed + 20;
    }
}
