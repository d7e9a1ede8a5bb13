/*
 * Changes scene through an intermediate loading scene. LoadScene stores the target in a static
 * field, records the current scene name and loads the loading scene; that scene's Loading
 * component then loads the target on its first Update.
 */
using UnityEngine;

/// <summary>
/// 经过 Loading 场景再进入目标场景
/// </summary>
public class Loading : MonoBehaviour
{
    static string targetScene = "Cover";

    public static void LoadScene(string scene, string loading = "Loading")
    {
        targetScene = scene;
        ChangeScene.lastSceneName = Application.loadedLevelName;
        Application.LoadLevel(loading);
    }

    bool loaded;

    // Loading 场景的第一帧之后进入目标场景
    void Update()
    {
        // The loaded flag limits the target load to a single call even if Update runs again before
        // the scene switches.
        if (!loaded)
        {
            loaded = true;
            Application.LoadLevel(targetScene);
        }
    }
}
