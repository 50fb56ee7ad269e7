using UnityEngine;

/// <summary>
/// A UI object a tutorial page keeps lit: where it lives, its TutorialTarget index, the size of the
/// mask, whether it takes the touch and whether the arrow points at it.
/// </summary>
[System.Serializable]
public class TargetInfo
{
    public UIType type;
    public int index;
    public Vector2 bound;
    public bool touch;
    public bool arrow;
}
