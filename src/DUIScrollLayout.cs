/*
 * Scrollable variant of the layout: it reports scrollViewSize as its size to parents and to the
 * pivot math, sizes its BoxCollider from the content box during layout, and makes child image
 * buttons drag the panel. ScrollToItem springs the panel so that a chosen child moves toward the
 * clip center.
 */
using UnityEngine;

public class DUIScrollLayout : DUILayout {
    public Vector2 scrollViewSize;
    public float springStrength = 8f;

    /// <summary>
    /// The getter returns the visible viewport while the setter still fixes the content box mSize,
    /// so pivot offsets are taken from the viewport.
    /// </summary>
    public override Vector2 maxSize {
        set
        {
            isFixedSize = true;
            mSize = value;
        }
        get
        {
            return scrollViewSize;
        }
    }

    protected override void UpdateLayout () {
        UIPanel panel = gameObject.GetComponent<UIPanel> ();
        BoxCollider col = gameObject.GetComponent<BoxCollider> ();
        // The collider covers twice the content box on each axis.
        col.size = new Vector3 (2 * mSize.x, 2 * mSize.y, 1);

        UIImageButton[] buttons = gameObject.GetComponentsInChildren<UIImageButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button gets a UIDragPanelContents only once, so drags that start on a button
            // scroll the panel.
            if (buttons[i].gameObject.GetComponent<UIDragPanelContents>() == null)
            {
                buttons[i].gameObject.AddComponent<UIDragPanelContents>();
            }
        }
    }

    public void ScrollToItem(int index) {
        if(index < 0 || index >= children.Count) {
            return;
        }
        UIDraggablePanel draggablePanel = GetComponent<UIDraggablePanel>();

        if (draggablePanel.panel == null) return;

        // Calculate the position we want to be at
        Vector4 cr = draggablePanel.panel.clipRange;
        Transform ct = draggablePanel.panel.cachedTransform;
        Vector3 cp = ct.localPosition;
        cp.x += cr.x;
        cp.y += cr.y;
        cp = ct.parent.TransformPoint(cp);

        // Calculate the difference between the center of this object and the center of the panel
        Vector3 co = cp - draggablePanel.currentMomentum * (draggablePanel.momentumAmount * 0.1f);
        draggablePanel.currentMomentum = Vector3.zero;

        // Get the position of the object in question in the parent's local coordinates
        Transform obj = children[index].transform;

        if (obj != null)
        {
            Vector3 worldPos = ct.InverseTransformPoint(obj.position);
            Vector3 relative = ct.InverseTransformPoint(cp);
            Vector3 offset = worldPos - relative;

            // Axes with a zero drag scale, on which the panel cannot move, get no offset.
            if (draggablePanel.scale.x.Equals(0f)) offset.x = 0f;
            if (draggablePanel.scale.y.Equals(0f)) offset.y = 0f;
            if (draggablePanel.scale.z.Equals(0f)) offset.z = 0f;

            SpringPanel.Begin(draggablePanel.gameObject, ct.localPosition - offset, springStrength);
        }
    }
}
