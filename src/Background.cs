/*
 * Each time this object is enabled, it sets its SpriteRenderer's sprite from a list of background
 * sprites, keyed on StageItemManager's current part. Awake caches the renderer first so that
 * OnEnable can use it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Background : MonoBehaviour
{
    public List<Sprite> m_ListBG;
    public SpriteRenderer m_Renderer;

    void Awake()
    {
        // Replaces any renderer assigned in the Inspector with the one on this GameObject.
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        // Every branch, default included, reads index 0, so m_ListBG needs at least one sprite or
        // this throws.
        switch (StageItemManager.Instance.nowPart)
        {
            case 0:
            case 1:
                m_Renderer.sprite = m_ListBG[0];
                break;
            case 2:
                m_Renderer.sprite = m_ListBG[0];
                break;
            case 3:
                m_Renderer.sprite = m_ListBG[0];
                break;
            case 4:
                m_Renderer.sprite = m_ListBG[0];
                break;
            case 5:
                m_Renderer.sprite = m_ListBG[0];
                break;
            default:
                m_Renderer.sprite = m_ListBG[0];
                break;
        }
    }
}
