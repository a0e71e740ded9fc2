// Replacement for NGUITools (NGUI's helpers): adding widgets and sprites under an object, and the global sound volume.
using UnityEngine;

public static class NGUITools
{
    // Volume for the UI's sounds, 0..1.
    public static float soundVolume = 1f;

    // A new child object holding a T, drawn above the widgets already under parent.
    public static T AddWidget<T>(GameObject parent) where T : UIWidget
    {
        int depth = -1;
        foreach (UIWidget w in parent.GetComponentsInChildren<UIWidget>(true))
            depth = Mathf.Max(depth, w.depth);
        GameObject go = new GameObject(typeof(T).Name);
        go.layer = parent.layer;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        T widget = go.AddComponent<T>();
        widget.depth = depth + 1;
        return widget;
    }

    public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName)
    {
        UISprite sp = AddWidget<UISprite>(parent);
        sp.atlas = atlas;
        sp.spriteName = spriteName;
        return sp;
    }
}
