// Replacement for NGUI's panels and layout: UIPanel, UIGrid, UIDraggablePanel, UIDragPanelContents, SpringPanel, DragDropRoot, UICamera.
using System;
using System.Collections.Generic;
using UnityEngine;

// clipRange: centre x, y and size z, w of the visible area, in the panel's own space (a size of 0 clips nothing on that axis).
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;

    // Moves the panel object while its clip area stays where it was on screen, as NGUI's scrolling does.
    internal static void MoveRelative(GameObject go, Vector3 delta)
    {
        go.transform.localPosition += delta;
        UIPanel p = go.GetComponent<UIPanel>();
        if (p != null)
        {
            p.clipRange.x -= delta.x;
            p.clipRange.y -= delta.y;
        }
    }
}

// Lays out its children in cells, on Start and on the Update after repositionNow is set.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        }
        if (sorted)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }
}

// Scrolls its UIPanel's content: dragged through UIDragPanelContents, kept inside the clip area, moved by its scroll bars.
public class UIDraggablePanel : MonoBehaviour
{
    public bool restrictWithinPanel = true;
    public Vector3 scale = new Vector3(1f, 1f, 0f);
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public Action onDragFinished;
    // Remaining speed (units a second) after a drag; it slows down each frame.
    public Vector3 Momentum;

    bool mPressed;

    void Start()
    {
        if (horizontalScrollBar != null)
            horizontalScrollBar.onChange += OnScrollBar;
        if (verticalScrollBar != null)
            verticalScrollBar.onChange += OnScrollBar;
    }

    internal void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            Momentum = Vector3.zero;
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null)
                sp.enabled = false;
            return;
        }
        if (restrictWithinPanel)
            RestrictWithinBounds(false);
        if (onDragFinished != null)
            onDragFinished();
    }

    internal void Drag(Vector2 delta)
    {
        Vector3 d = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
        UIPanel.MoveRelative(gameObject, d);
        Momentum = d / Mathf.Max(Time.deltaTime, 0.001f);
    }

    void LateUpdate()
    {
        if (mPressed || Momentum.sqrMagnitude < 0.01f)
            return;
        UIPanel.MoveRelative(gameObject, Momentum * Time.deltaTime);
        Momentum *= Mathf.Max(0f, 1f - 8f * Time.deltaTime);
        if (Momentum.sqrMagnitude < 0.01f)
            Momentum = Vector3.zero;
        if (restrictWithinPanel)
            RestrictWithinBounds(false);
    }

    // Moves the content back inside the clip area (springing there over frames unless instant); false if it was inside.
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null || !ContentBounds(out Vector2 min, out Vector2 max))
            return false;
        Vector4 c = panel.clipRange;
        Vector3 off = Vector3.zero;
        if (scale.x != 0f && c.z > 0f)
            off.x = Constrain(min.x, max.x, c.x - c.z / 2f, c.x + c.z / 2f);
        if (scale.y != 0f && c.w > 0f)
            off.y = Constrain(min.y, max.y, c.y - c.w / 2f, c.y + c.w / 2f);
        if (off.sqrMagnitude < 0.000001f)
            return false;
        Momentum = Vector3.zero;
        if (instant)
            UIPanel.MoveRelative(gameObject, off);
        else
            SpringPanel.Begin(gameObject, transform.localPosition + off, 13f);
        return true;
    }

    // Shift that brings [min, max] inside [cmin, cmax], or makes it cover the range when it is larger.
    static float Constrain(float min, float max, float cmin, float cmax)
    {
        if (min > cmin && max > cmax)
            return -Mathf.Min(min - cmin, max - cmax);
        if (min < cmin && max < cmax)
            return Mathf.Min(cmin - min, cmax - max);
        return 0f;
    }

    // The scroll bar's value 0..1 shows the content from its start (left / top) to its end.
    void OnScrollBar(UIScrollBar bar)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null || !ContentBounds(out Vector2 min, out Vector2 max))
            return;
        Vector4 c = panel.clipRange;
        float v = bar.scrollValue;
        Vector3 off = Vector3.zero;
        if (bar == horizontalScrollBar && max.x - min.x > c.z)
            off.x = Lerp(c.x - c.z / 2f - min.x, c.x + c.z / 2f - max.x, v);
        if (bar == verticalScrollBar && max.y - min.y > c.w)
            off.y = Lerp(c.y + c.w / 2f - max.y, c.y - c.w / 2f - min.y, v);
        UIPanel.MoveRelative(gameObject, off);
    }

    static float Lerp(float a, float b, float t) => a + (b - a) * t;

    // Rectangle covered by the active widgets below the panel, in the panel's space (a widget's size is its localScale).
    bool ContentBounds(out Vector2 min, out Vector2 max)
    {
        min = new Vector2(float.MaxValue, float.MaxValue);
        max = new Vector2(float.MinValue, float.MinValue);
        bool any = false;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            if (w.transform == transform)
                continue;
            Vector2 size = w.relativeSize;
            int col = (int)w.pivot % 3, row = (int)w.pivot / 3;
            float x0 = -col * 0.5f * size.x, y0 = (row * 0.5f - 1f) * size.y;
            foreach (Vector3 corner in new[] { new Vector3(x0, y0, 0f), new Vector3(x0 + size.x, y0 + size.y, 0f) })
            {
                Vector3 p = corner;
                for (Transform t = w.transform; t != null && t != transform; t = t.parent)
                    p = Vector3.Scale(p, t.localScale) + t.localPosition;
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            any = true;
        }
        return any;
    }
}

// Passes presses and drags on this object to the draggable panel above it.
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        for (Transform t = transform; t != null && draggablePanel == null; t = t.parent)
            draggablePanel = t.GetComponent<UIDraggablePanel>();
    }

    void OnPress(bool pressed)
    {
        if (enabled && draggablePanel != null)
            draggablePanel.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggablePanel != null)
            draggablePanel.Drag(delta);
    }
}

// Moves a panel to target over frames, faster with strength, then turns itself off.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, strength * Time.deltaTime);
        if ((after - target).sqrMagnitude < 0.0001f)
        {
            after = target;
            enabled = false;
        }
        UIPanel.MoveRelative(gameObject, after - before);
    }
}

// Dragged objects are parented here while they are dragged.
public class DragDropRoot : MonoBehaviour
{
    public static Transform root;

    void Awake()
    {
        root = transform;
    }

    void OnDestroy()
    {
        if (root == transform)
            root = null;
    }
}

// State of the touch being handled: its id (-1 the mouse) and what it hit.
public class UICamera : MonoBehaviour
{
    public static int currentTouchID = -1;
    public static RaycastHit lastHit;
}
