/*
 * Lazily created singleton that reads and writes PlayerPrefs for the game mode, the school-bus
 * flag, free-mode unlock state and a stored car pose. Every property goes straight to PlayerPrefs,
 * so values survive restarts and the object caches nothing. Free mode counts as unlocked once the
 * player has entered any non-level mode, or has at least one star on level freeModeUnlockLevel.
 */
using UnityEngine;

/// <summary>
/// 游戏模式 (剧情/自由/校车) 和自由模式的进度, 都存在 PlayerPrefs
/// </summary>
public class ModeInfo
{
    static ModeInfo sington;

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            sington = new ModeInfo();
        }
        return sington;
    }

    // 通过第几关后自动解锁自由模式
    public int freeModeUnlockLevel = 2;

    // 模式选择界面设置
    public ModeTypes mode
    {
        get
        {
            // With no saved key, this returns the ModeTypes value numbered 0.
            return (ModeTypes)PlayerPrefs.GetInt("ModeType", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ModeType", (int)value);
            // Choosing any mode other than LevelMode sets HasEnterFreeMode for good. Switching
            // back to LevelMode later does not clear it.
            if (value != ModeTypes.LevelMode)
            {
                PlayerPrefs.SetInt("HasEnterFreeMode", 1);
            }
        }
    }

    public bool schoolBus
    {
        get
        {
            return PlayerPrefs.GetInt("SchoolBusMode", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SchoolBusMode", value ? 1 : 0);
        }
    }

    public bool IsInFreeMode()
    {
        return mode != ModeTypes.LevelMode;
    }

    public bool IsInSchoolBusMode()
    {
        return schoolBus;
    }

    // 自由模式是否已解锁
    public bool UnlockFreeMode()
    {
        return HasEnterFreeMode() || CanAutoMaticUnlockFreeMode();
    }

    public bool CanAutoMaticUnlockFreeMode()
    {
        // With the default of 2, this looks up "Level2". A missing level gives null and counts as
        // locked.
        var data = Main.Sington().GetNowLevelData(freeModeUnlockLevel);
        return data != null && data.nowStars > 0;
    }

    public bool HasEnterFreeMode()
    {
        return PlayerPrefs.GetInt("HasEnterFreeMode", 0) == 1;
    }

    public bool HasShowFreeModeUnlockDialog
    {
        get
        {
            return PlayerPrefs.GetInt("HasShowFreeModeUnlockDialog", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("HasShowFreeModeUnlockDialog", value ? 1 : 0);
        }
    }

    public Vector3 oldCarPosition()
    {
        // Returns the origin when no position has been stored.
        return new Vector3(PlayerPrefs.GetFloat("OldCarPositionX", 0), PlayerPrefs.GetFloat("OldCarPositionY", 0), PlayerPrefs.GetFloat("OldCarPositionZ", 0));
    }

    public void StoreCarPosition(Vector3 position, Vector3 eulerAngles)
    {
        // The position and Euler angles are stored as six separate float keys.
        PlayerPrefs.SetFloat("OldCarPositionX", position.x);
        PlayerPrefs.SetFloat("OldCarPositionY", position.y);
        PlayerPrefs.SetFloat("OldCarPositionZ", position.z);
        PlayerPrefs.SetFloat("OldCarAngleX", eulerAngles.x);
        PlayerPrefs.SetFloat("OldCarAngleY", eulerAngles.y);
        PlayerPrefs.SetFloat("OldCarAngleZ", eulerAngles.z);
    }
}
