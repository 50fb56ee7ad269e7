/*
 * Plays a set of UITweeners while showing their sprites, either for one RepeatTime or repeatedly
 * while IsLoop is set. When the arrays are empty, Init gathers tweeners, SpriteRenderers and
 * UISprites from the children, and it derives RepeatTime from the first tweener. Actor sets the
 * scale to Size and starts ActorRepeat, which enables and rewinds the tweeners on each pass and
 * hides everything when a one-shot pass ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MyTweenerActor : WorldObjectAnimation
{
    public bool IsPublicObj = false;

    public UITweener[] Tweeners;
    public SpriteRenderer[] Images;
    public UISprite[] Sprites;

    public float RepeatTime = -1;
    public float Size = 1;
    
    #region WorldObjectAnimation

    public override bool IsPlay
    {
        get { return m_IsPlay; }
    }

    #endregion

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

    private void OnDisable()
    {
        m_IsPlay = false;
    }

    #endregion

    public void Init()
    {
        // Tweeners filled in the editor are kept as they are.
        if (Tweeners.Length == 0)
        {
            Tweeners = GetComponentsInChildren<UITweener>();

            // When IsPublicObj is set, the found tweeners start disabled so nothing animates
            // before Actor runs.
            if (IsPublicObj == true)
            {
                foreach (UITweener tween in Tweeners)
                {
                    tween.enabled = false;
                }
            }
        }

        // A value of -1 means unset, and Tweeners must hold at least one entry here. A PingPong
        // tween runs forward and back, so a 0.5 duration gives 0.5 * 2 + 0.1 = 1.1 seconds; other
        // styles use the duration as it is.
        if (RepeatTime == -1)
        {
            if (Tweeners[0].style == UITweener.Style.PingPong)
            {
                RepeatTime = (Tweeners[0].duration * 2) + 0.1f;

            }
            else
            {
                RepeatTime = Tweeners[0].duration;
            }
        }
        if (Images.Length == 0)
        {
            Images = GetComponentsInChildren<SpriteRenderer>();
        }
        if (Sprites.Length == 0)
        {
            Sprites = GetComponentsInChildren<UISprite>();
        }
    }

    public override void Actor()
    {
        if (this.gameObject.activeInHierarchy == true &&
            m_IsPlay == false &&
            Tweeners.Length != 0)
        {
            // Nothing starts unless there is at least one SpriteRenderer or UISprite to show.
            if (Images.Length != 0 ||
                Sprites.Length != 0)
            {
                m_IsPlay = true;

                ChangeSize();

                StartCoroutine(ActorRepeat());
            }
        }
    }

    private void ChangeSize()
    {
        this.transform.localScale = Vector3.one * Size;
    }

    private IEnumerator ActorRepeat()
    {
        ActorObjsSetActive(true);
        ImagesSetActive(true);

        yield return new WaitForSeconds(RepeatTime);

        if (IsLoop == true)
        {
            StartCoroutine(ActorRepeat());
        }
        else
        {
            m_IsPlay = false;
            ActorObjsSetActive(false);
            ImagesSetActive(false);
        }
    }

    private void ActorObjsSetActive(bool enabled)
    {
        foreach (UITweener tween in Tweeners)
        {
            tween.enabled = enabled;

            if (enabled == true)
            {
                tween.ResetToBeginning();
            }
        }
    }

    private void ImagesSetActive(bool enabled)
    {
        // UISprites take precedence: when any exist, SpriteRenderers are left untouched.
        if (Sprites.Length != 0)
        {
            foreach (UISprite sprite in Sprites)
            {
                sprite.enabled = enabled;
            }
        }
        else
        {
            foreach (SpriteRenderer image in Images)
            {
                image.enabled = enabled;
            }
        }
    }
}
