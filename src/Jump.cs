/*
 * Makes the object hop: a squash by the required Spring, a tween up by UpMove, a tween down by
 * DownMove, then another squash. Awake caches the Spring and the start position, and Actor starts
 * JumpActor only when idle. OnDisable kills the tweens and puts the object back.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

[RequireComponent(typeof(Spring))]
public class Jump : WorldObjectAnimation {

    private Spring m_Spring = null;

    private Vector3 m_StartPos = Vector3.zero;

    public int UpMove = 10;
    public int DownMove = 10;
    public float DelayTime = 0.2f;
    public float RepeatTime = 0.6f;
    public bool Snapping;

    #region WorldObjectAnimation

    public override bool IsPlay
    {
        get { return m_IsPlay; }
    }

    #endregion
    
    #region Unity Event

    public void Awake()
    {
        Init();

        m_StartPos = this.transform.localPosition;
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

    #endregion

    public void Init()
    {
        m_Spring = this.gameObject.GetComponent<Spring>();
    }

    private void OnDisable()
    {
        this.transform.DOKill();

        // A start position of exactly zero is treated as unset and is not restored.
        if (m_StartPos != Vector3.zero)
        {

            this.transform.localPosition = m_StartPos;
        }
        
        m_IsPlay = false;
    }

    public override void Actor()
    {
        if (m_Spring.gameObject.activeSelf == true &&
            m_IsPlay == false)
        {
            m_IsPlay = true;

            StartCoroutine(JumpActor());
        }
    }

    /// <summary>
    /// With default values one pass takes 0.2 + 0.4 + 0.6 + 0.2 + 0.4 = 1.8 seconds before a
    /// looping jump restarts.
    /// </summary>
    private IEnumerator JumpActor()
    {
        yield return new WaitForSeconds(DelayTime);

        yield return SpringActor();

        yield return MoveUp();

        yield return MoveDown();

        yield return SpringActor();

        if (IsLoop == true)
        {
            StartCoroutine(JumpActor());
        }
        else
        {
            m_IsPlay = false;
        }
    }
    
    private IEnumerator SpringActor()
    {
        // Spring's IsLoop is turned off just for the Actor call and set back right after.
        if (m_Spring.IsLoop == true)
        {
            m_Spring.IsLoop = false;

            m_Spring.Actor();

            m_Spring.IsLoop = true;
        }
        else
        {
            m_Spring.Actor();
        }

        // Waits two Spring RepeatTimes, covering the delay before its down tween and the delay
        // before its up tween; the default 0.2 gives 0.4 seconds.
        yield return new WaitForSeconds(m_Spring.RepeatTime * 2);
    }

    private IEnumerator MoveUp()
    {
        Vector3 pos = this.transform.localPosition;

        pos.y += UpMove;

        this.transform.DOLocalMove(pos, RepeatTime, Snapping);

        yield return new WaitForSeconds(RepeatTime);
    }

    private IEnumerator MoveDown()
    {
        Vector3 pos = this.transform.localPosition;

        pos.y -= DownMove;

        this.transform.DOLocalMove(pos, RepeatTime, Snapping);

        // Waits less than the tween length so the closing squash starts while landing: 0.6 - 0.4
        // leaves 0.2 seconds.
        yield return new WaitForSeconds(RepeatTime - (m_Spring.RepeatTime * 2));
    }
}
