using UnityEngine;

/// <summary>
/// A pooled effect that goes back to the pool after a set time.
/// </summary>
public class EffectRestore : MonoBehaviour
{
    public void SetRestoreTime(float t)
    {
        Invoke("Restore", t);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
