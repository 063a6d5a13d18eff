/*
 * Holds one named text look: font size, color, and outline and shadow offsets, all set by the
 * constructor.
 */
using UnityEngine;

public class TextStyle {
    public string name;
    public int size;
    public Color color;
    public Vector2 outline;
    public Vector2 shadow;

    public TextStyle(string name, int size, Color color, Vector2 outline, Vector2 shadow) {
        this.name = name;
        this.size = size;
        this.color = color;
        this.outline = outline;
        this.shadow = shadow;
    }
}
