/*
 * Registry of scene markers that flying reward effects aim at. Each FinalPosition adds itself to a
 * static list when enabled and removes itself when disabled. GetFinalPosition returns the most
 * recently enabled marker of a given type. GetFWindow falls back to a scene search by name when no
 * FWindow marker is enabled.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class FinalPosition : MonoBehaviour
{
    public enum PositionType
    {
        Money,
        Gold,
        Hp,
        LevelTime,
        ChallengeTime,
        Score,
        Bullet,
        Gun,
        None,
        Oil,

        FWindow,

        CheckPoints,
    }

    /// <summary>
    /// Static, so it holds markers from every loaded scene; a marker is in it only while enabled.
    /// </summary>
    private static List<FinalPosition> positionList = new List<FinalPosition>();

    private static void AddToList(FinalPosition target)
    {
        if (!positionList.Contains(target)) positionList.Add(target);
    }

    private static void RemoveFromList(FinalPosition target)
    {
        if (positionList.Contains(target)) positionList.Remove(target);
    }

    public PositionType positionType;

    public static FinalPosition GetFinalPosition(PositionType positionType)
    {
        // Scans from the end so the newest registered marker of the type wins; entries that
        // compare equal to null are skipped.
        for (int i = positionList.Count - 1; i >= 0; i--)
        {
            if (positionList[i] != null)
                if (positionList[i].positionType == positionType)
                    return positionList[i];
        }

        return null;
    }

    public static Transform GetFWindow()
    {
        FinalPosition _tmpFinalPosition = GetFinalPosition(PositionType.FWindow);
        Transform _tmpTransform = _tmpFinalPosition != null
            ? _tmpFinalPosition.transform
            : GameObject.Find("FWindow").transform;
        return _tmpTransform;
    }

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    void OnEnable()
    {
        AddToList(this);
    }

    /// <summary>
    /// This function is called when the behaviour becomes disabled.
    /// </summary>
    void OnDisable()
    {
        RemoveFromList(this);
    }
}
