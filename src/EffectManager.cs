using UnityEngine;

/// <summary>
/// Plays the board's effects from the pool: ItemEffect for touches, swaps and bursts, and the
/// prefab effects (ParticleManager) for line bombs, time bombs, spirals and the hammer.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    public GameObject PF_ItemEffect;
    public GameObject PF_LineBomb;
    public GameObject PF_TimeBomb;
    public GameObject PF_Spiral;
    public GameObject PF_Hammer;

    private void Awake()
    {
        Instance = this;
    }

    private ItemEffect GetItemEffect()
    {
        return ObjectPool.Instance.GetObject<ItemEffect>(PF_ItemEffect, transform);
    }

    private void PlayPrefab(GameObject prefab, Vector3 pos)
    {
        ObjectPool.Instance.GetObject<ParticleManager>(prefab, transform).Play(new Vector3(pos.x, pos.y, -1f));
    }

    /// <summary>A normal piece's burst: the same powder as BrustEffect.</summary>
    public void PieceEffect(Vector3 pos, ColorType color)
    {
        BrustEffect(pos, color);
    }

    public void BrustEffect(Vector3 pos, ColorType color)
    {
        GetItemEffect().BrustEffect(pos, color);
    }

    /// <summary>Burst without piece debris (mystery pieces).</summary>
    public void BrustEffet_NotPiece(Vector3 pos, ColorType color)
    {
        GetItemEffect().BrustEffect_NotPiece(pos, color);
    }

    /// <summary>The line's flash plus a powder burst in the colour of the piece the line hit.</summary>
    public void LineBombEffect(Vector3 pos, ColorType color)
    {
        PlayPrefab(PF_LineBomb, pos);
        BrustEffect(pos, color);
    }

    public void TimeBombEffect(Vector3 pos, ColorType color)
    {
        PlayPrefab(PF_TimeBomb, pos);
        BrustEffect(pos, color);
    }

    public void SpiralEffect(Vector3 pos)
    {
        PlayPrefab(PF_Spiral, pos);
    }

    public void HammerEffect(Vector3 pos)
    {
        PlayPrefab(PF_Hammer, pos);
    }

    public void TouchEffect(GameObject target)
    {
        GetItemEffect().TouchEffect(target);
    }

    public void SwitchEffect(Vector3 pos)
    {
        GetItemEffect().SwitchEffect(pos);
    }
}
