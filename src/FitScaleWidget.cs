/*
 * Fits an NGUI widget to the screen aspect once on Awake. Screens whose height over width is at
 * most 16:9 get the widget's width stretched. Taller screens get the whole transform scaled down,
 * and the Top or Bottom type then shifts it.
 */
using UnityEngine;

public class FitScaleWidget : MonoBehaviour
{
    public enum BorderType
    {
        Top,
        Bottom,
        Center
    }
    /// <summary>
    /// Init uses the UIWidget on this object if none is assigned here.
    /// </summary>
    public UIWidget widget;
    public BorderType type = BorderType.Center;


    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (widget == null)
        {
            widget = GetComponent<UIWidget>();
        }

        float maxRatio = 16 / 9f;
        float mRatio = Screen.height / (float)Screen.width;
        // Example: on 1080×2340, mRatio is 2.17, above 1.78, so the else branch runs. targetHeight
        // is 1280/2.17 = 590.8 and ratioY is 0.82.
        if (maxRatio >= mRatio)
        {   //适配左右屏
            float ratio_X = (Screen.width / (720 * 1f / 1280 * Screen.height));
            widget.width = (int)(widget.width * ratio_X);
        }
        else
        {
            //适配上下屏
            float targetHeight = 1280 / mRatio;
            float ratioY = targetHeight / 720;
            transform.localScale = Vector3.one * ratioY;

            if (type == BorderType.Top)
            {
                // Shifts by half the height lost to scaling; with a height of 100 and ratioY 0.82
                // that is 9 units.
                transform.localPosition += Vector3.up * (widget.height / 2f - (widget.height / 2f) * ratioY);
            }
            else if (type == BorderType.Bottom)
            {
                transform.localPosition -= Vector3.up * (widget.height / 2f - (widget.height / 2f) * ratioY);
            }
        }
    }
}
