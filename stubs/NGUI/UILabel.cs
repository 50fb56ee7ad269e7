// Stand-in for NGUI's UILabel: a text widget, kept as its text and outline colour.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}
