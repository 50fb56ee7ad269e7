/// <summary>
/// A row of Table/FreeBoxReward: the item count of one free box.
/// </summary>
[System.Serializable]
public class FreeBoxReward
{
}
