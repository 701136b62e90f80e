/*
 * On screens narrower than 3:5 (width over height), Start scales this object down uniformly, then
 * makes the item background taller and moves the scroll view's grid up to match. GetRatio returns
 * the same factor, or 1. Fit reruns Start; each run adds to the grid's position.
 */
using UnityEngine;
using Doodle;

public class FitScrollView : MonoBehaviour 
{
    public UIWidget itemsBg;
    /// <summary>
    /// The background's unscaled height; the new height comes from this value, not from the current
    /// height.
    /// </summary>
    public float itemsBgUIWidgetSizeY;
    public UIScrollView uiSV;
    /// <summary>
    /// The top bar's height in unscaled units; twice what it loses to scaling is added to the
    /// background.
    /// </summary>
    public float topUISizeY = 108;

    void Start()
    {
        float width = Screen.width;
        float height = Screen.height;
        if (width / height < 3 / 5f)
        {
            float ratio = DConsts.STANDARD_SCREEN_HEIGHT / (height / width) / DConsts.STANDARD_SCREEN_WIDTH;
            transform.localScale = Vector3.one * ratio;
            //宽度不变，高度变短
            //背景以前的高度

            itemsBg.height = (int)(itemsBgUIWidgetSizeY / ratio);
            // Example: ratio 0.8, size 1000, top 108 gives 1000/0.8 = 1250, plus 2×(int)21.6 = 42,
            // for a height of 1292.
            itemsBg.height += 2 * (int)(topUISizeY - (topUISizeY * ratio));

            // Moves the grid up by half of the height added to the background.
            uiSV.GetComponentInChildren<UIGrid>().transform.localPosition += Vector3.up * ((itemsBg.height - itemsBgUIWidgetSizeY) / 2f);
        }
    }

    public float GetRatio()
    {
        float width = Screen.width;
        float height = Screen.height;
        if (width / height < 3 / 5f)
        {
            float ratio = DConsts.STANDARD_SCREEN_HEIGHT / (height / width) / DConsts.STANDARD_SCREEN_WIDTH;
            return ratio;
        }
        return 1;
    }

    public void Fit()
    {
        Start();
    }
}
