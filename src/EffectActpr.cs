/*
 * Plays a named effect by taking its MyTweenerActor from AnimationManager.EffectActors and placing
 * it under this object. Init picks the actor, Actor re-parents and plays it, and IsPlay reports
 * the actor's state.
 */
using UnityEngine;

public class EffectActpr : WorldObjectAnimation
{
    public string EffectName = string.Empty;

    public MyTweenerActor AnimationActor;
    public Transform Pivot;
    
    public override bool IsPlay
    {
        get
        {
            if (AnimationActor != null)
            {
                return AnimationActor.IsPlay;
            }

            return m_IsPlay;
        }
    }
    
    #region Unity Event
    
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
        // An unknown name leaves AnimationActor as set in the editor. Looping effects get their
        // own copy, while one-shot effects reuse the registered actor itself, so that actor moves
        // to whichever object plays it.
        if (AnimationManager.EffectActors.ContainsKey(EffectName) == true)
        {
            if (IsLoop == true)
            {
                AnimationActor = Instantiate(AnimationManager.EffectActors[EffectName]);
            }
            else
            {
                AnimationActor = AnimationManager.EffectActors[EffectName];
            }

            AnimationActor.IsLoop = IsLoop;
        }
    }
    
    public override void Actor()
    {
        if (AnimationActor != null && IsPlay == false)
        {
            // Local values are reset after parenting so the effect sits exactly on the pivot.
            AnimationActor.transform.parent = (Pivot != null) ? Pivot : this.transform;
            AnimationActor.transform.localPosition = Vector3.zero;
            AnimationActor.transform.localRotation = Quaternion.identity;
            AnimationActor.transform.localScale = Vector3.one;

            AnimationActor.Actor();
        }
    }
}
