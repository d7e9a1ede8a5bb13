/*
 * Static wrapper over Time.timeScale. Setting 0 pauses scaled-time updates, which is why the fades
 * and UI tweens here use unscaled time.
 */
using UnityEngine;

/// <summary>
/// 游戏时间缩放 (0 为暂停)
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get
        {
            return Time.timeScale;
        }
        set
        {
            Time.timeScale = value;
        }
    }
}
