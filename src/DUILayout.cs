/*
 * Stacks child GameObjects in a row or column and places them around a pivot. AddChild,
 * RemoveChild and ReCalculateSize keep size as the summed extent along the layout axis and the
 * largest extent across it, measured by DUIPosition.OutWidthHeight. UpdateChildrenPosition uses
 * size to derive either spacing or mSize, calls the UpdateLayout hook, then positions every child.
 * AddChild on its own only moves a child to the local origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class DUILayout : MonoBehaviour {
    public enum Layout {
        Horizontal,
        Vertical
    }

    public Layout layout;
    public float spacing;

    /// <summary>
    /// Set only by the maxSize setter; once true, UpdateChildrenPosition computes spacing instead
    /// of mSize.
    /// </summary>
    protected bool isFixedSize;

    protected Vector2 size = Vector2.zero;
    /// <summary>
    /// Outer box of the layout: the assigned maxSize when fixed, otherwise content plus gaps as
    /// written by UpdateChildrenPosition.
    /// </summary>
    protected Vector2 mSize = Vector2.zero;
    public List<GameObject> children = new List<GameObject>(0);

    public UIWidget.Pivot pivot = UIWidget.Pivot.Center;

    public virtual Vector2 maxSize {
        set
        {
            isFixedSize = true;
            mSize = value;
        }
        get
        {
            return mSize;
        }
    }

    public void AddChild(MonoBehaviour child) {
        AddChild(child.gameObject);
    }

    /// <summary>
    /// Example, horizontal: children 60x20 then 40x30 give size (100, 30).
    /// </summary>
    public void AddChild(GameObject child) {
        children.Add(child);
        child.transform.parent = transform;
        child.transform.localPosition = new Vector3 (0, 0, child.transform.localPosition.z);

        float w;
        float h;
        DUIPosition.OutWidthHeight (child, out w, out h);

        if(layout == Layout.Horizontal) {
            size.x += w;
            size.y = Mathf.Max(size.y, h);
        }
        else {
            size.y += h;
            size.x = Mathf.Max(size.x, w);
        }
    }

    /// <summary>
    /// A child not in the list is ignored. Only the layout-axis extent is reduced; ReCalculateSize
    /// rebuilds both axes from the list.
    /// </summary>
    public void RemoveChild(GameObject child) {
        if (children.Contains (child)) {
            children.Remove(child);
            float w;
            float h;
            DUIPosition.OutWidthHeight (child, out w, out h);
            if(layout == Layout.Horizontal) {
                size.x -= w;
            }
            else {
                size.y -= h;
            }
        }
    }

    /// <summary>
    /// size is left as it was, so call ReCalculateSize when the two children differ in extent;
    /// childN is reparented even when childO is not in the list.
    /// </summary>
    public void ReplaceChild(GameObject childO, GameObject childN) {
        int i = children.IndexOf (childO);
        if (i >= 0 && i < children.Count) {
            children[i] = childN;
        }
        childN.transform.parent = transform;
    }

    public void ReCalculateSize() {
        size = Vector2.zero;
        for (int i = 0; i < children.Count; i++) {
            GameObject child = children[i];
            float w;
            float h;
            DUIPosition.OutWidthHeight (child, out w, out h);

            if(layout == Layout.Horizontal) {
                size.x += w;
                size.y = Mathf.Max(size.y, h);
            }
            else {
                size.y += h;
                size.x = Mathf.Max(size.x, w);
            }
        }
    }
    /// <summary>
    /// With a fixed size the leftover extent becomes equal gaps: mSize.x 300, size.x 200 and three
    /// children give space 50 and spacing 50. Otherwise space is half the total gap: spacing 10
    /// with three children gives space 10 and mSize.x = size.x + 20.
    /// </summary>
    public void UpdateChildrenPosition()
    {
        Vector2 pos = Vector2.zero;
        float space = 0;
        if (isFixedSize)
        {
            if (layout == Layout.Horizontal)
            {
                space = (mSize.x - size.x) / 2;
            }
            else
            {
                space = (mSize.y - size.y) / 2;
            }
            if(children.Count > 1)
            {
                spacing = (space * 2) / (children.Count - 1);
            }
            else
            {
                spacing = 0;
            }
        }
        else
        {
            space = spacing * (children.Count - 1) / 2;
            if (layout == Layout.Horizontal)
            {
                mSize = new Vector2(size.x + space * 2, size.y);
            }
            else
            {
                mSize = new Vector2(size.x, size.y + space * 2);
            }
        }

        // Runs after mSize is final so subclasses can size from it.
        UpdateLayout();

        Vector2 offset = GetOffsetOfPivot();

        for (int i = 0; i < children.Count; i++)
        {
            GameObject child = children[i];
            float w;
            float h;
            DUIPosition.OutWidthHeight(child, out w, out h);
            // Resets the child to its own pivot-adjusted origin; the offsets below are added to
            // that.
            DUIPosition.SetPivotPosition(child, w, h);

            if (layout == Layout.Horizontal)
            {
                // Places the child's center along x: with a Center pivot, maxSize.x 220 and a
                // first child 60 wide, this is -110 + 0 + 30 = -80.
                child.transform.localPosition += Vector3.right * (-offset.x + pos.x + w / 2);

                // Top pivots move the child down by half its height and bottom pivots move it up,
                // so the row lines up on that edge; middle pivots leave it centered.
                if(offset.y == 0)
                {
                    child.transform.localPosition -= Vector3.up * h / 2;
                }
                else if(offset.y == maxSize.y)
                {
                    child.transform.localPosition -= Vector3.up * (-h / 2);
                }

                pos.x += w + spacing;
            }
            else
            {
                child.transform.localPosition -= Vector3.up * (-offset.y + pos.y + h / 2);

                if (offset.x == 0)
                {
                    child.transform.localPosition += Vector3.right * w / 2;
                }
                else if (offset.x == maxSize.x)
                {
                    child.transform.localPosition += Vector3.right * (-w / 2);
                }

                pos.y += h + spacing;
            }
        }
    }

    /// <summary>
    /// Distance from the top-left corner of the maxSize box to the pivot, with y growing downward.
    /// </summary>
    private Vector2 GetOffsetOfPivot()
    {
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                return new Vector2(0, 0);
            case UIWidget.Pivot.Top:
                return new Vector2(maxSize.x / 2, 0);
            case UIWidget.Pivot.TopRight:
                return new Vector2(maxSize.x, 0);
            case UIWidget.Pivot.Left:
                return new Vector2(0, maxSize.y / 2);
            case UIWidget.Pivot.Center:
                return new Vector2(maxSize.x / 2, maxSize.y / 2);
            case UIWidget.Pivot.Right:
                return new Vector2(maxSize.x, maxSize.y / 2);
            case UIWidget.Pivot.BottomLeft:
                return new Vector2(0, maxSize.y);
            case UIWidget.Pivot.Bottom:
                return new Vector2(maxSize.x / 2, maxSize.y);
            case UIWidget.Pivot.BottomRight:
                return new Vector2(maxSize.x, maxSize.y);
        }
        return new Vector2(0, 0);
    }

    protected virtual void UpdateLayout() {
    }
}
