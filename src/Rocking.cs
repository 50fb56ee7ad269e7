/*
 * Rocks Terget about its local Z axis between RotateZ_Min and RotateZ_Max with tweens. Init falls
 * back to this object as Terget, Actor starts RotateRight when idle, and RotateRight and
 * RotateLeft start each other in turn. Awake stores the start position that OnDisable puts back.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Rocking : WorldObjectAnimation 
{
    public GameObject Terget;

    private Vector3 m_StartPos = Vector3.zero;

    public int RotateZ_Max = 10;
    public int RotateZ_Min = -10;

    public float DelayTime = 0.1f;
    public float RepeatTime = 1.0f;
    
    #region WorldObjectAnimation

    public override bool IsPlay
    {
        get { return m_IsPlay; }
    }

    #endregion

    #region Unity Event

    private void Awake()
    {
        m_StartPos = this.transform.localPosition;
    }

    private void Start()
    {
        Init();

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
        if (Terget == null)
        {
            Terget = this.gameObject;
        }
    }

    private void OnDisable()
    {
        // A zero start position is treated as unset and is not restored.
        if (m_StartPos != Vector3.zero)
        {

            this.transform.localPosition = m_StartPos;
        }
        
        m_IsPlay = false;
    }

    public override void Actor()
    {
        if (this.gameObject.activeSelf == true &&
            m_IsPlay == false)
        {
            m_IsPlay = true;

            StartCoroutine(RotateRight());
        }
    }

    private IEnumerator RotateLeft()
    {
        yield return new WaitForSeconds(RepeatTime);

        // The tween keeps X and Y from this object's own rotation, not from Terget's.
        float x = this.transform.localRotation.eulerAngles.x;
        float y = this.transform.localRotation.eulerAngles.y;
        Terget.transform.DOLocalRotate(new Vector3(x, y, RotateZ_Max), RepeatTime);

        // Only this half checks IsLoop, so a one-shot run still tilts to Min and then to Max
        // before stopping.
        if (IsLoop == true)
        {
            StartCoroutine(RotateRight());
        }
        else
        {
            m_IsPlay = false;
        }
    }
    
    private IEnumerator RotateRight()
    {
        // With default values, reaching Min takes 0.1 + 1.0 seconds and reaching Max takes 1.0
        // more, giving 2.1 seconds per cycle.
        yield return new WaitForSeconds(DelayTime);

        yield return new WaitForSeconds(RepeatTime);

        float x = this.transform.localRotation.eulerAngles.x;
        float y = this.transform.localRotation.eulerAngles.y;
        Terget.transform.DOLocalRotate(new Vector3(x, y, RotateZ_Min), RepeatTime);

        StartCoroutine(RotateLeft());
    }
}
