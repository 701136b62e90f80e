/*
 * Enums describing UI windows: their kind, what showing one does to other windows, their collider
 * mode, which screen each one is, and the style of a dialog's background mask.
 */
using UnityEngine;

public enum UIWindowType
{
    Normal,
    Fixed,//固定的，三级弹窗
    Dialog,//对话框
}
public enum UIWindowShowMode
{
    DoNothing,
    HideOtherWindow,//隐藏其他窗口
    DestoryOtherWindow,//摧毁其他窗口
}
public enum UIWindowColliderMode
{
    None,
    Normal,
    WithBg,
}

public enum WindowID
{
    WindowID_Invaild = 0,
    WindowID_MainMenu,
    WindowID_Shop,
    WindowID_Gaming,
    WindowID_GameOver,
    Dialog_Settings,
    Dialog_Pause,
    Dialog_DailyBonus,
    Dialog_Rating,
    Dialog_Exit
}

/// <summary>
/// 对话框背景遮罩的类型
/// </summary>
public enum   UIBgMaskType
{
    Lucency,
    ImPenetrable,
    Transparent,
    Opacity,
}
