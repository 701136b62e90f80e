/*
 * Stretches a widget's width by screen width over the DConsts standard aspect width at this
 * height, but only widens: a ratio below 1 leaves it untouched.
 */
using UnityEngine;
using Doodle;

public class FitWidgetfff : MonoBehaviour
{
    public UIWidget mUIWidget;

    void Awake()
    {
        if (mUIWidget == null)
        {
            mUIWidget = GetComponent<UIWidget>();
        }

        float ratio_X = (Screen.width / (DConsts.STANDARD_SCREEN_WIDTH / DConsts.STANDARD_SCREEN_HEIGHT * Screen.height));
        if (ratio_X < 1)
        {
            return;
        }
        mUIWidget.width = (int)(mUIWidget.width * ratio_X);
    }
}
