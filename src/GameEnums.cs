/*
 * Global enums for game options, windows, and camera and transform adjustments, plus a
 * serializable key-value pair struct.
 */
using System;

public enum CameraMotionType
{
    Axle3LerpMode = 0,
    AxleSingleLerpMode = 1,
}

/// <summary>
/// Marked Obsolete, so any use of this enum raises a warning at build time.
/// </summary>
[Obsolete]
public enum CurvyInitialUpDefinition
{
    ControlPoint = 0,
    MinAxis = 1,
}

public enum CurvySplineConnectorType
{
    LastConnectFirst = 0,
    FirstConnectFirst = 1,
    LastConnectLast = 2,
}

public enum EditorMode
{
    Only = 0,
    Both = 1,
    Details = 2,
}

public enum GameMode
{
    Normal = 0,
    Treasure_hunt = 1,
}

public enum GameWindow
{
    None = 0,
    Shop = 1,
    Help = 2,
    LevelSelect = 3,
    DailyBonus = 4,
    Setting = 5,
}

/// <summary>
/// Members start at 1, so the default value 0 matches no named position.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2,
}

/// <summary>
/// Serializable with public fields, so Unity's serializer stores both Key and Value.
/// </summary>
[Serializable]
public struct KeyValueSerialization<TKey, TVal>
{
    public TKey Key;
    public TVal Value;
}

public enum ModeTypes
{
    LevelMode = 0,
    FreeMode1 = 1,
    FreeMode2 = 2,
}

/// <summary>
/// Both is 3, the numeric sum of Map and World.
/// </summary>
public enum NavigationOption
{
    None = 0,
    Map = 1,
    World = 2,
    Both = 3,
}

public enum NormalDirection
{
    None = 0,
    Front = 1,
    Back = 2,
    Both = 3,
}

public enum SmoothFollowUpdateType
{
    Update = 0,
    LateUpdate = 1,
    FixedUpdate = 2,
}

public enum TrafficCrossSearchOption
{
    AllCross = 0,
    NearCross = 1,
}

public enum TransformAdjustCalculation
{
    Addition = 0,
    multiply = 1,
    SetValue = 2,
}

public enum TransformAdjustSpace
{
    World = 0,
    Self = 1,
    Local = 2,
}

public enum TransformProperties
{
    Position = 0,
    Rotaition = 1,
    Scale = 2,
}
