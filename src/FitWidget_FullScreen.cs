/*
 * Widens an NGUI widget once on Awake by screen width over the width a 720:1280 aspect has at this
 * height, falling back to this object's UIWidget.
 */
using UnityEngine;

public class FitWidget_FullScreen : MonoBehaviour
{
    public UIWidget mUIWidget;

    void Awake()
    {
        if (mUIWidget == null)
        {
            mUIWidget = GetComponent<UIWidget>();
        }
        float ratio_X = (Screen.width / (720 * 1f / 1280 * Screen.height));
        mUIWidget.width = (int)(mUIWidget.width * ratio_X);
    }
}
