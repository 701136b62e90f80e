/*
 * Widens the object's x scale once on Awake by screen width over the width a 720:1280 aspect would
 * have at this height; e.g. 1440×1920 gives 1440/1080 = 1.33.
 */
using UnityEngine;

public class FitScaleBg : MonoBehaviour {

    void Awake()
    {
        float ratio_X = (Screen.width / (720 * 1f / 1280 * Screen.height));

        transform.localScale = new Vector3(transform.localScale.x * ratio_X, transform.localScale.y, 1);
    }
}
