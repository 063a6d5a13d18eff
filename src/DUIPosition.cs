#if !UNITY_FLASH
using System;
#endif
using UnityEngine;

public static class DUIPosition {
    public static GameObject CreateContainer(this MonoBehaviour obj, MonoBehaviour panel) {
        return CreateContainer (obj, panel.gameObject);
    }

    public static GameObject CreateContainer(this MonoBehaviour obj, GameObject panel) {
        GameObject go = NGUITools.AddChild (panel);
        go.transform.parent = obj.transform;
        go.transform.localPosition = Vector3.zero;
        go.name = "_Container";
        return go;
    }

    public static void RelativePosition(this MonoBehaviour obj, MonoBehaviour relativeParent, Position position, float y, float x) {
        RelativePosition (obj.gameObject, relativeParent ? relativeParent.gameObject : null, position, y, x);
    }

    public static void RelativePosition(this GameObject obj, GameObject relativeParent, Position position, float y, float x) {
        float widthT, heightT;
        if (relativeParent) {
            OutWidthHeight (relativeParent, out widthT, out heightT);
        }
        else {
            widthT = UIRoot.width;
            heightT = UIRoot.height;
        }
        float width, height;
        OutWidthHeight (obj, out width, out height);

        SetPivotPosition (obj, width, height);

        switch (position) {
        case Position.Center:
            break;
        case Position.FromCenter:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT) - Vector3.up * (int)(y * heightT);
            break;
        case Position.TopLeft:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT - widthT * .5f + width * .5f) - Vector3.up * (int)(-heightT * .5f + y * heightT + height * .5f);
            break;
        case Position.Top:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT) - Vector3.up * (int)(-heightT * .5f + y * heightT + height * .5f);
            break;		
        case Position.TopRight:
            obj.transform.localPosition += Vector3.right * (int)(-x * widthT + widthT * .5f - width * .5f) - Vector3.up * (int)(-heightT * .5f + y * heightT + height * .5f);
            break;
        case Position.Left:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT - widthT * .5f + width * .5f) - Vector3.up * (int)(y * heightT);
            break;
        case Position.Right:
            obj.transform.localPosition += Vector3.right * (int)(-x * widthT + widthT * .5f - width * .5f) - Vector3.up * (int)(y * heightT);
            break;
        case Position.BottomLeft:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT - widthT * .5f + width * .5f) - Vector3.up * (int)(heightT * .5f - y * heightT - height * .5f);
            break;
        case Position.Bottom:
            obj.transform.localPosition += Vector3.right * (int)(x * widthT) - Vector3.up * (int)(heightT * .5f - y * heightT - height * .5f);
            break;		
        case Position.BottomRight:
            obj.transform.localPosition += Vector3.right * (int)(-x * widthT + widthT * .5f - width * .5f) - Vector3.up * (int)(heightT * .5f - y * heightT - height * .5f);
            break;
        }
    }

    public static void SetPivotPosition(GameObject obj, float width, float height) {
        switch (GetPivot(obj.gameObject)) {
        case UIWidget.Pivot.TopLeft:
            obj.transform.localPosition = new Vector3 (-width / 2, height / 2, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.Top:
            obj.transform.localPosition = new Vector3 (0, height / 2, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.TopRight:
            obj.transform.localPosition = new Vector3 (width / 2, height / 2, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.Left:
            obj.transform.localPosition = new Vector3 (-width / 2, 0, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.Center:
            obj.transform.localPosition = new Vector3 (0, 0, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.Right:
            obj.transform.localPosition = new Vector3 (width / 2, 0, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.BottomLeft:
            obj.transform.localPosition = new Vector3 (-width / 2, -height / 2, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.Bottom:
            obj.transform.localPosition = new Vector3 (0, -height / 2, obj.transform.localPosition.z);
            break;
        case UIWidget.Pivot.BottomRight:
            obj.transform.localPosition = new Vector3 (width / 2, -height / 2, obj.transform.localPosition.z);
            break;
        }
    }

    public static UIWidget.Pivot GetPivot(GameObject child) {
        if(child.GetComponent<UISprite>()){
            return child.GetComponent<UISprite>().pivot;
        }
        else if(child.GetComponent<UILabel>()) {
            return child.GetComponent<UILabel>().pivot;
        }
        else if(child.GetComponent<UIImageButton>()) {
            return child.GetComponent<UIImageButton>().target.pivot;
        }
        else if(child.GetComponent<UISlider>()) {
            return child.GetComponent<UISlider>().foreground.gameObject.GetComponent<UISprite>().pivot;
        }
        else if(child.GetComponent<DUIScrollLayout>()) {
            return child.GetComponent<DUIScrollLayout>().pivot;
        }
        else if(child.GetComponent<DUILayout>()) {
            return child.GetComponent<DUILayout>().pivot;
        }

        Debug.LogError ("UnKnown Type Found. Please Add Support for this type.");
        return UIWidget.Pivot.Center;
    }

    public static void OutWidthHeight(GameObject child, out float w, out float h) {
        if(child.GetComponent<UISprite>()){
            w = child.transform.localScale.x;
            h = child.transform.localScale.y;
        }
        else if(child.GetComponent<UILabel>()) {
            UILabel label = child.GetComponent<UILabel>();
            w = label.relativeSize.x * child.transform.localScale.x;
            h = label.relativeSize.y * child.transform.localScale.y;
        }
        else if(child.GetComponent<UIImageButton>()) {
            UIImageButton button = child.GetComponent<UIImageButton>();
            w = button.target.transform.localScale.x;
            h = button.target.transform.localScale.y;
        }
        else if(child.GetComponent<UISlider>()) {
            UISlider slider = child.GetComponent<UISlider>();
            w = slider.mSize.x;
            h = slider.mSize.y;
        }
        else if(child.GetComponent<DUIScrollLayout>()) {
            DUIScrollLayout layout = child.GetComponent<DUIScrollLayout>();
            w = layout.maxSize.x;
            h = layout.maxSize.y;
        }
        else if(child.GetComponent<DUILayout>()) {
            DUILayout layout = child.GetComponent<DUILayout>();
            w = layout.maxSize.x;
            h = layout.maxSize.y;
        }
        else {
            Debug.LogError ("UnKnown Type Found. Please Add Support for this type.");
            w = child.transform.localScale.x;
            h = child.transform.localScale.y;
        }
    }

    public enum Position {
        Center,
        FromCenter,
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
}
