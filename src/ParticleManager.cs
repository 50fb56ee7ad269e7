using UnityEngine;

/// <summary>
/// Pooled particle effect: plays its systems at a position and goes back to the pool after 1 s.
/// </summary>
public class ParticleManager : EffectRestore
{
    public ParticleSystem[] m_Particles;

    public void Play(Vector3 pos)
    {
        transform.position = pos;
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].Stop();
            m_Particles[i].Play();
        }
        SetRestoreTime(1f);
    }

    /// <summary>
    /// Plays with an extra burst of count particles per system falling with the gravity given
    /// (negative pulls down).
    /// </summary>
    public void Play(Vector3 pos, int count, float gravity)
    {
        Play(pos);
        for (int i = 0; i < m_Particles.Length; i++)
        {
            ParticleSystem.MainModule main = m_Particles[i].main;
            main.gravityModifier = -gravity;
            m_Particles[i].Emit(count);
        }
    }

    /// <summary>Size of the box the particles start in.</summary>
    public void SetShapeBox(Vector3 size)
    {
        for (int i = 0; i < m_Particles.Length; i++)
        {
            ParticleSystem.ShapeModule shape = m_Particles[i].shape;
            shape.scale = size;
        }
    }
}
