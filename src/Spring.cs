/*
 * Squashes the object along Y down to MinScale and back up to MaxScale with tweens. Actor starts
 * ScaleDown when idle. ScaleDown and ScaleUp start each other, and only ScaleUp stops once IsLoop
 * is off. Awake stores the start scale, which OnDisable restores after killing the tweens.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Spring : WorldObjectAnimation {

    private Vector3 m_StartScale = Vector3.zero;
    
    public float DelayTime = 0f;
    public float MaxScale = 1.0f;
    public float MinScale = 0.9f;
    public float RepeatTime = 0.2f;
    
    #region WorldObjectAnimation

    public override bool IsPlay
    {
        get { return m_IsPlay; }
    }
    
    #endregion

    #region Unity Event

    public void Awake()
    {
        m_StartScale = this.transform.localScale;
    }

    private void Start()
    {
        if (IsLoop == true)
        {
            Actor();
        }
    }

    private void OnEnable()
    {
        if (IsLoop == true)
        {
            Actor();
        }
    }

    public void OnDisable()
    {
        this.transform.DOKill();

        // A zero start scale is treated as unset and is not restored.
        if (m_StartScale != Vector3.zero)
        {

            this.transform.localScale = m_StartScale;
        }
        
        m_IsPlay = false;
    }
    #endregion

    public override void Actor()
    {
        if (this.gameObject.activeSelf == true && 
            m_IsPlay == false)
        {
            m_IsPlay = true;

            StartCoroutine(ScaleDown());
        }
    }

    /// <summary>
    /// Each half waits RepeatTime before its tween, so with default values a cycle takes 0.2 + 0.2
    /// + a DelayTime of 0 = 0.4 seconds.
    /// </summary>
    protected IEnumerator ScaleUp()
    {
        yield return new WaitForSeconds(RepeatTime);

        this.transform.DOScaleY(MaxScale, RepeatTime);
        
        if (IsLoop == true)
        {
            yield return new WaitForSeconds(DelayTime);

            StartCoroutine(ScaleDown());
        }
        else
        {
            m_IsPlay = false;
        }
    }
    
    protected IEnumerator ScaleDown()
    {
        yield return new WaitForSeconds(RepeatTime);

        this.transform.DOScaleY(MinScale, RepeatTime);
        
        StartCoroutine(ScaleUp());
    }
}
