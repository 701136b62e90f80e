/*
 * Shrinks the object uniformly on screens narrower than 9:16 (width over height); GetRatio returns
 * the same factor, or 1 otherwise, for code that tweens this scale.
 */
using UnityEngine;

public class FitScale_Windows : MonoBehaviour {

    void Start()
    {
        float width = Screen.width;
        float height = Screen.height;
        if (width / height < 9 / 16f)
        {
            // Example: 1080×2340 gives height/width 2.167, then 1280/2.167 = 590.8, and 590.8/720
            // = 0.82.
            float ratio = 1280 / (height / width) / 720;
            transform.localScale = Vector3.one * ratio;
        }
    }

    public float  GetRatio()
    {
        float width = Screen.width;
        float height = Screen.height;
        if (width / height < 9 / 16f)
        {
            float ratio = 1280 / (height / width) / 720;
            return ratio;
        }
        return 1;
    }
}
