using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//ui类型
public enum UIType
{
    /// <summary>
    /// Values are implicit (0, 1, 2), so reordering the entries changes them.
    /// </summary>
    Window,   //窗口
    Queue,    //顺序
    FullScreen  //全屏幕
}
