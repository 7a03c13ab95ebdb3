/*
 * Turns its object 90 degrees about Z while enabled and sets its local rotation back to zero when
 * disabled.
 */
using UnityEngine;

/// <summary>
/// 竖屏下将页面旋转为横屏显示
/// </summary>
public class PortraitToLandscape : MonoBehaviour
{
    private void OnEnable()
    {
        transform.localEulerAngles = new Vector3(0, 0, 90);
    }

    private void OnDisable()
    {
        transform.localEulerAngles = Vector3.zero;
    }
}
