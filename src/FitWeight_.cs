/*
 * On Awake, screens wider than 3:5 (width over height) set this object's UIWidget width to the
 * standard width times the height-to-width scale factor; narrower screens leave the width
 * unchanged.
 */
using UnityEngine;
using Doodle;

public class FitWeight_ : MonoBehaviour
{
    UIWidget uiWidget;
    void Awake()
    {
        if (uiWidget == null)
        {
            uiWidget = GetComponent<UIWidget>();
        }

        float width = Screen.width;
        float height = Screen.height;
        if (width / height > 3 / 5f)
        {
            float ratio = DConsts.STANDARD_SCREEN_HEIGHT / (height / width) / DConsts.STANDARD_SCREEN_WIDTH;
            uiWidget.width = (int)(DConsts.STANDARD_SCREEN_WIDTH * ratio);
        }
    }
}
