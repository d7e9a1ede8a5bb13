/*
 * Lazily created singleton that marks a level finished in PlayerPrefs under "RatemeLevel" plus the
 * level name, then calls callback right away.
 */
using System;
using UnityEngine;

// 记下完成的关卡, 再回调
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance;

    public static RatemeLevelHandler GetInstance()
    {
        return instance ?? (instance = new RatemeLevelHandler());
    }

    public void CompleteLevel(string level, Action callback)
    {
        PlayerPrefs.SetInt("RatemeLevel" + level, 1);
        callback();
    }
}
