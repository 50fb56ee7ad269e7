using UnityEngine;

/// <summary>
/// A board cell a tutorial page keeps lit: its cell, an offset for the mask, and whether it takes
/// the touch.
/// </summary>
[System.Serializable]
public class BoardInfo
{
    public Vector2 coordinate;
    public Vector2 addPos;
    public bool touch;
}
