/*
 * Serves as the base for world animations: subclasses implement Actor and IsPlay on top of the
 * shared m_IsPlay flag. SetLoop changes IsLoop unless IsCantLoop locks it.
 */
using UnityEngine;

public abstract class WorldObjectAnimation : MonoBehaviour
{
    protected bool m_IsPlay = false;

    public bool IsCantLoop = false;

    public bool IsLoop = false;

    public abstract bool IsPlay { get; }

    public abstract void Actor();

    public void SetLoop(bool isLoop)
    {
        if (IsCantLoop == false)
        {
            IsLoop = isLoop;
        }
    }

    #region U_CODE

    /// <summary>
    /// 活性状態か否か
    /// </summary>
    public bool Active()
    {
        return enabled;
    }

    /// <summary>
    /// 活性にする
    /// </summary>
    public void Enable()
    {
        // Toggling enabled triggers the subclasses' OnEnable and OnDisable handlers.
        enabled = true;
    }

    /// <summary>
    /// 不活性にする
    /// </summary>
    public void Disable()
    {
        enabled = false;
    }

    #endregion
}
