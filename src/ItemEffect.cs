/*
 * Plays pooled particle effects at board positions. Each effect call moves the object, stops all
 * six particle systems through Reset, starts one system, and schedules Restore by name so
 * ObjectPool takes the object back after a fixed delay. The burst variants tint Powder from
 * m_ListColor by ColorType.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemEffect : MonoBehaviour
{
    public ParticleSystem touch;

    public ParticleSystem Switching_Circle;
    public ParticleSystem Switching_Shine;

    public ParticleSystem brustRing;
    public ParticleSystem Powder;
    public ParticleSystem Flash;

    public List<Material> m_ListPieceMat   = new List<Material>();
    /// <summary>
    /// Needs at least six entries, in the order orange, red, yellow, purple, blue, green, to match
    /// the switches below.
    /// </summary>
    public List<Color>    m_ListColor      = new List<Color>();

    /// <summary>
    /// Stopping every system first keeps a reused pooled object from carrying on its previous
    /// effect.
    /// </summary>
    public void Reset(Vector3 pos)
    {
        transform.position = pos;

        touch.Stop();
        Switching_Circle.Stop();
        Switching_Shine.Stop();

        brustRing.Stop();
        Powder.Stop();
        Flash.Stop();
    }

    public void TouchEffect(GameObject target) {
        // Offsets z by -1 from the target, whereas the burst effects set z to exactly -1.
        Reset(target.transform.position + new Vector3(0, 0, -1));
        touch.Play();
        // Invoke finds Restore by its name string, so renaming Restore silently stops the object
        // from returning to the pool.
        Invoke("Restore", 1f);
    }

    public void SwitchEffect(Vector3 pos) {
        Reset(pos + new Vector3(0, 0, -1));
        Switching_Shine.Play();
        Invoke("Restore", 1f);
    }

    public void BrustEffect(Vector3 pos, ColorType color) {
        Reset(new Vector3(pos.x, pos.y, -1));

        var main = Powder.main;
        switch (color)
        {
            case ColorType.ORANGE:   main.startColor = m_ListColor[0]; break;
            case ColorType.RED:      main.startColor = m_ListColor[1]; break;
            case ColorType.YELLOW:   main.startColor = m_ListColor[2]; break;
            case ColorType.PURPLE:   main.startColor = m_ListColor[3]; break;
            case ColorType.BLUE:     main.startColor = m_ListColor[4]; break;
            case ColorType.GREEN:    main.startColor = m_ListColor[5]; break;
            default:
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Count-1 can be chosen.
                main.startColor = m_ListColor[Random.Range(0, m_ListColor.Count)];
                break;
        }

        Powder.Play();
        Invoke("Restore", 1.5f);
    }

    public void BrustEffect_NotPiece(Vector3 pos, ColorType color) {
        Reset(new Vector3(pos.x, pos.y, -1));

        var main = Powder.main;
        switch (color)
        {
            case ColorType.ORANGE:  main.startColor = m_ListColor[0]; break;
            case ColorType.RED:     main.startColor = m_ListColor[1]; break;
            case ColorType.YELLOW:  main.startColor = m_ListColor[2]; break;
            case ColorType.PURPLE:  main.startColor = m_ListColor[3]; break;
            case ColorType.BLUE:    main.startColor = m_ListColor[4]; break;
            case ColorType.GREEN:   main.startColor = m_ListColor[5]; break;
            // Unlisted colours leave Powder with whatever start colour it was last given.
            default:
                break;
        }

        Powder.Play();
        Invoke("Restore", 1.5f);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
