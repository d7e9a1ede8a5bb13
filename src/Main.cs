using UnityEngine;
using GameDataEditor;

/// <summary>
/// 游戏入口: 第一次用到时自己创建, 跨场景保留, 读取数据
/// </summary>
public class Main : MonoBehaviour
{
    static Main sington;

    public static Main Sington()
    {
        // 宿主重置后旧的 Main 已销毁, 重新创建
        if (sington == null)
        {
            GameObject go = new GameObject("Main");
            DontDestroyOnLoad(go);
            GDEDataManager.Init("gde_data");
            sington = go.AddComponent<Main>();
        }
        return sington;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out data);
        return data;
    }

    /// <summary>
    /// 第 n 关的数据, 没有这一关返回 null
    /// </summary>
    public GDELevelDataData GetNowLevelData(int n)
    {
        GDELevelDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + n, out data);
        return data;
    }
}
