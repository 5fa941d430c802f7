/*
 * Shape that passes text and color changes on to its TextMesh.
 */
using UnityEngine;

public class TextPanel : axShape {
    public TextMesh Text;

    public void setText(string text) {
        Text.text = text;
    }

    public void setTextColor(Color col) {
        Text.color = col;
    }
}
