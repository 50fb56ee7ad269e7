// Stand-in for NGUI's UISpriteAnimation: flips the UISprite on its object through a run of atlas sprite names.
using System.Collections.Generic;
using UnityEngine;

/// <summary>With no atlas, the frames (sprite names) are listed in spriteNames.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;
    public List<string> spriteNames = new List<string>();

    private int m_Index;
    private float m_Time;

    /// <summary>Starts from the first frame.</summary>
    public void Play()
    {
        m_Index = 0;
        m_Time = 0f;
        enabled = true;
        ShowFrame();
    }

    void Update()
    {
        if (spriteNames.Count == 0 || framesPerSecond <= 0)
        {
            return;
        }
        m_Time += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (m_Time >= step)
        {
            m_Time -= step;
            if (m_Index + 1 >= spriteNames.Count && !loop)
            {
                enabled = false;
                return;
            }
            m_Index = (m_Index + 1) % spriteNames.Count;
            ShowFrame();
        }
    }

    private void ShowFrame()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && m_Index < spriteNames.Count)
        {
            sprite.spriteName = spriteNames[m_Index];
        }
    }
}
