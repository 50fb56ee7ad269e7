using UnityEngine;

/// <summary>
/// A UI object a tutorial page can point at, found by stage, page and index.
/// </summary>
[System.Serializable]
public class TutorialTarget
{
    public int Stage;
    public int Page;
    public int Index;
    public GameObject Obj;
}
