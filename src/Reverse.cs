/*
 * Flips the object around its local Y axis between 0 and 180 degrees with a tween, once or
 * repeatedly while IsLoop is set. Actor starts ReverseActor only when idle, and OnDisable clears
 * the playing flag.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Reverse : WorldObjectAnimation
{
    public float DelayTime = 1.0f;
    public float RepeatTime = 0.1f;
    
    #region WorldObjectAnimation

    public override bool IsPlay
    {
        get { return m_IsPlay; }
    }

    #endregion

    #region Unity Event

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

    private void OnDisable()
    {
        m_IsPlay = false;
    }

    #endregion
    
    public override void Actor()
    {
        if (this.gameObject.activeSelf == true && 
            m_IsPlay == false)
        {
            m_IsPlay = true;

            StartCoroutine(ReverseActor());
        }
    }

    private IEnumerator ReverseActor()
    {
        yield return new WaitForSeconds(RepeatTime);

        float x = this.transform.localRotation.eulerAngles.x;
        // Only an angle of exactly 180 goes to 0; any other angle, such as 90, goes to 180.
        float y = (this.transform.localRotation.eulerAngles.y == 180f) ? 0 : 180;
        float z = this.transform.localRotation.eulerAngles.z;
        this.transform.DOLocalRotate(new Vector3(x, y, z), RepeatTime);
        
        // A loop waits RepeatTime and then DelayTime, so the default values give one flip every
        // 1.1 seconds.
        if (IsLoop == true)
        {
            yield return new WaitForSeconds(DelayTime);

            StartCoroutine(ReverseActor());
        }
        else
        {
            m_IsPlay = false;
        }
    }
}
