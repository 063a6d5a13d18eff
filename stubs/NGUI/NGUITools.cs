// Stand-in for the NGUI kit's NGUITools helpers: adding children, widgets and colliders, switching objects on and off.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A new child at the parent's origin, on the parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// A child holding a new widget, drawn above the widgets already under the parent.
	/// </summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			depth = Mathf.Max(depth, w.depth + 1);
		GameObject child = AddChild(go);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	/// <summary>
	/// A trigger box around every widget under the object (in its own space); an existing box is
	/// resized.
	/// </summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;

		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) {
			Vector2 size = w.relativeSize;
			Vector2 origin = PivotOffset(w.pivot);
			float x0 = -origin.x * size.x, y0 = -origin.y * size.y;
			for (int i = 0; i < 4; i++) {
				Vector3 corner = new Vector3(x0 + (i % 2) * size.x, y0 + (i / 2) * size.y, 0f);
				Vector3 p = go.transform.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { min = max = p; any = true; }
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		box.center = (min + max) * 0.5f;
		box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
		return box;
	}

	/// <summary>
	/// Where the pivot sits on a widget, from its bottom left corner (0..1 on each side).
	/// </summary>
	static Vector2 PivotOffset(UIWidget.Pivot pivot)
	{
		int i = (int)pivot;
		return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
