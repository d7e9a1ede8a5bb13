/*
 * Two helpers for Unity objects: one drops destroyed entries from a list, the other destroys a
 * GameObject at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        // 去掉列表里已销毁的对象
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            // Unity's == reports destroyed objects as null, so they are removed as well.
            list.RemoveAll(item => item == null);
        }

        // 立即销毁
        public static void DestroyObject(this GameObject gameObject)
        {
            Object.DestroyImmediate(gameObject);
        }
    }
}
