/*
 * On Start when AutoCreat is set, or on a LoadAsset call, instantiates each Resources path in
 * assetPaths as a child; the loaded flag makes every later call do nothing.
 */
using UnityEngine;

// 关卡根节点: 把列出的部件 (Resources 路径) 创建为子物体, 只创建一次
public class EasyPrefabNode : MonoBehaviour
{
    public bool AutoCreat = true;
    public string[] assetPaths;
    bool loaded;

    void Start()
    {
        if (AutoCreat)
        {
            LoadAsset();
        }
    }

    public void LoadAsset()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        foreach (string path in assetPaths)
        {
            GameObject part = (GameObject)Instantiate(Resources.Load(path));
            part.transform.SetParent(transform, false);
        }
    }
}
