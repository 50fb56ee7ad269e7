// Stand-in for NGUI's UI2DSpriteAnimation: flips through Unity sprites on the object's SpriteRenderer.
using UnityEngine;

/// <summary>Shows frames at framesPerSecond while enabled; a run that does not loop disables the component at its end.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public bool loop = true;
    public int framesPerSecond = 30;

    private int m_Index;
    private float m_Time;

    /// <summary>Starts or resumes; a finished run that does not loop starts over.</summary>
    public void Play()
    {
        if (frames == null || frames.Length == 0)
        {
            return;
        }
        if (!enabled && !loop && m_Index >= frames.Length - 1)
        {
            m_Index = 0;
        }
        m_Time = 0f;
        enabled = true;
        ShowFrame();
    }

    public void Pause()
    {
        enabled = false;
    }

    public void ResetToBeginning()
    {
        m_Index = 0;
        m_Time = 0f;
        ShowFrame();
    }

    void Update()
    {
        if (frames == null || frames.Length == 0)
        {
            enabled = false;
            return;
        }
        if (framesPerSecond <= 0)
        {
            return;
        }
        m_Time += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (m_Time >= step)
        {
            m_Time -= step;
            if (m_Index + 1 >= frames.Length && !loop)
            {
                enabled = false;
                return;
            }
            m_Index = (m_Index + 1) % frames.Length;
            ShowFrame();
        }
    }

    private void ShowFrame()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null && frames != null && m_Index < frames.Length)
        {
            sr.sprite = frames[m_Index];
        }
    }
}
