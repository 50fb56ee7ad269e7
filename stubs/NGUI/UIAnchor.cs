// Stand-in for NGUI's UIAnchor: keeps an object at a screen-relative offset; only the offset is kept.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset = Vector2.zero;
}
