/*
 * Saves the current scene name in lastSceneName at call time, then loads the target scene after
 * time seconds, ignoring time scale.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 换场景, 并记下离开的场景
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName;

    public static void StartChange(string scene, float time)
    {
        lastSceneName = Application.loadedLevelName;
        DOVirtual.DelayedCall(time, () => Application.LoadLevel(scene), true);
    }
}
