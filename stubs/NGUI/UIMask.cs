// Stand-in for the tutorial's mask widget: a see-through hole of a given size in the tutorial's cover.
using UnityEngine;

public class UIMask : UIWidget
{
    public Vector2 size;

    /// <summary>Builds the hole: the widget takes the mask's size.</summary>
    public void Build()
    {
        width = Mathf.RoundToInt(size.x);
        height = Mathf.RoundToInt(size.y);
    }
}
