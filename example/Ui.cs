// The example's scene-building helpers: what a designer would place and wire in the Unity editor.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Ui
{
    /// <summary>
    /// A UI object (with a RectTransform) under the parent.
    /// </summary>
    public static GameObject Node(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// A plain (3D) object under the parent, at a local position.
    /// </summary>
    public static GameObject Thing(string name, Transform parent, Vector3 position)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = position;
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Node(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, string sprite = null)
    {
        var image = Node(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        var button = Image(name, parent, name).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// Missing art: a blank placeholder sprite with a name.
    /// </summary>
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// A UITween; a hidden one starts at scale zero and shows at scale one.
    /// </summary>
    public static UITween Tween(GameObject go, string tweenName, bool hidden = false)
    {
        var tween = go.AddComponent<UITween>();
        tween.tweenName = tweenName;
        if (hidden)
        {
            tween.showScale = go.transform.localScale;
            go.transform.localScale = Vector3.zero;
        }
        return tween;
    }
}
