/*
 * Forwards presses to onPress only while the object's collider, 3D or else 2D, is enabled, and for
 * one touch at a time. A release is forwarded only from the touch that pressed, and any further
 * presses are ignored until that release.
 */
using UnityEngine;

/// <summary>
/// Single Finger Press event listener.
/// </summary>

public class UISinglePress : UIEventListener
{
    bool mIsPressed;
    int mTouchID = 4444;

    void OnPress(bool isPressed)
    {
        bool state = false;

        Collider col = GetComponent<Collider>();

        if (col != null) state = col.enabled;
        else
        {
            Collider2D col2D = GetComponent<Collider2D>();
            state = col2D != null && col2D.enabled;
        }

        if (state && onPress != null)
        {
            if (isPressed && !mIsPressed)
            {
                mIsPressed = true;
                mTouchID = UICamera.currentTouchID;
                onPress(gameObject, isPressed);
            }
            else if (!isPressed && mIsPressed && UICamera.currentTouchID == mTouchID)
            {
                mIsPressed = false;
                mTouchID = 4444;
                onPress(gameObject, isPressed);
            }
        }
    }
}
