/*
 * Runs a board piece that counts what it eats, becomes full at eleven and, once full, can be
 * tapped and then dropped onto another cell. A tap on a full piece stores it in the static
 * m_BrustJellyMon and puts the match into the JellyMonDrop touch state. The static JellyMonDrop
 * then flies that stored piece to the chosen board, runs the JellyMon ability there and respawns a
 * JellyMon of a random colour. Update watches the eat animation and runs FullCheck once it stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class JellyMon : Item
{
	/// <summary>
	/// The count at which m_IsFull turns true; the eleventh EatCount call brings m_EatCnt to 11 and
	/// makes the piece full.
	/// </summary>
	private const int MaxEatCnt = 11;

	public List<Sprite>					List_EatSprite_1;
	public List<Sprite>					List_EatSprite_2;
	public List<Sprite>					List_EatSprite_3;
	public List<Sprite>					List_EatSprite_4;
	public List<Sprite>					List_EatSprite_5;
	public List<Sprite>					List_EatSprite_6;
	/// <summary>
	/// Awake fills this in colour order, so Animation_Eat's index (int)m_Color-1 maps colour value
	/// 1 to List_EatSprite_1 and value 6 to List_EatSprite_6.
	/// </summary>
	private List<List<Sprite>>			List_EatAnim = new List<List<Sprite>>();
	public List<Sprite>					List_FullEatSprite;

	private	UI2DSpriteAnimation		SpriteAnim;
	/// <summary>
	/// Starts true, so the first Update in which the animator is disabled runs FullCheck even
	/// before any eat.
	/// </summary>
	private bool					EatAnim = true;
	private ParticleSystem			TouchEffect;

	public static	JellyMon		m_BrustJellyMon;
	public			int				m_EatCnt;

	public bool m_IsFull
	{
		get
		{
			if ( m_EatCnt >= MaxEatCnt )
				return true;

			return false;
		}
	}

	public override void Awake()
	{
		base.Awake();

		List_EatAnim.Add(List_EatSprite_1);
		List_EatAnim.Add(List_EatSprite_2);
		List_EatAnim.Add(List_EatSprite_3);
		List_EatAnim.Add(List_EatSprite_4);
		List_EatAnim.Add(List_EatSprite_5);
		List_EatAnim.Add(List_EatSprite_6);

		SpriteAnim = GetComponentInChildren<UI2DSpriteAnimation>();
		TouchEffect = GetComponentInChildren<ParticleSystem>( true );
	}

	public override void Init( Board board, ItemType type, ColorType color,int val = 0, bool copy = false )
	{
		m_EatCnt = 0;

		base.Init(board,type,color, val);

		m_BrustJellyMon = null;
		TouchEffect.gameObject.SetActive( false );
	}

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );	
	}

	public override void SetSprite( int index )
	{
		if ( m_IsFull )
		{
			m_SpriteRender.sprite = List_FullEatSprite[index];
		}
		else
		{
			base.SetSprite(index);
		}

		SpriteAnim.frames = List_EatAnim[index].ToArray();
	}

	public IEnumerator CoroutineBrust( Action Complete)
	{


		yield return null;
	}

	public void Animation_Eat()
	{
		EatAnim = true;
		SpriteAnim.frames = List_EatAnim[(int)m_Color-1].ToArray();
		SpriteAnim.loop = false;
		SpriteAnim.ResetToBeginning();
		SpriteAnim.Play();

		SoundManager.Instance.PlayEffect("jellymon_eat");	
	}
	public void Animation_Stop()
	{
		SpriteAnim.Pause();
	}

	public void Update()
	{
		if (EatAnim)
		{
			if (!SpriteAnim.enabled)
			{
				EatAnim = false;

				FullCheck();
			}
		}
	}

	public void EatCount()
	{
		m_EatCnt++;		
	}

	public void FullCheck()
	{
		if ( m_EatCnt >= MaxEatCnt)
		{
			SetFullSprite();
		}


	}

	/// <summary>
	/// Takes over another piece's count and applies the full look at once if that count is at the
	/// limit.
	/// </summary>
	public void CopyJellyMon( int eatcnt )
	{
		m_EatCnt = eatcnt;
		FullCheck();
	}

	public void SetFullSprite()
	{
		SetColor( m_Color );
		TouchEffect.gameObject.SetActive( true );

		// firstFullJellyMon is only cleared here, so on stage index 323 the tutorial starts for
		// the first full piece and not again while the flag stays false.
		if ( firstFullJellyMon && m_MatchMgr.m_StageIndex == 323)
		{
			firstFullJellyMon = false;
			StartCoroutine( Co_Tutorial_323_11() );
		}
	}


	IEnumerator Co_Tutorial_323_11()
	{
		// Polls each frame until the match is back at the Switching step; a Clear or Fail step
		// ends the coroutine without starting the tutorial.
		while ( m_MatchMgr.m_StepType != StepType.Switching )
		{
			if ( m_MatchMgr.m_StepType == StepType.Clear || m_MatchMgr.m_StepType == StepType.Fail)
				yield break;
			
			yield return null;
		}
		
		var tInfo = TutorialManager.Instance.GetTutorialInfo( 323, MaxEatCnt );
		if ( tInfo != null )
		{
			tInfo.List_MaskBoard[0].coordinate = new Vector2( m_Board.X, m_Board.Y );
			TutorialManager.Instance.Tutorial_Start( 323, MaxEatCnt, MaxEatCnt );
		}

		yield break;
	}

    public override void OnMouseUp()
    {
		if (m_MatchMgr.m_MatchState != MatchState.Playing )
			return;

		if ( m_MatchMgr.m_StepType != StepType.Switching )
			return;

        base.OnMouseUp();

		if (SwitchingTouch)
			return;

		if ( !m_IsFull )
			return;

		if ( JellyMon_Fly )
			return;

		// With no selection, this tap selects the piece. While any piece is selected, including a
		// different one, the tap cancels the selection and returns to normal switching.
		if ( m_BrustJellyMon == null )
		{
			m_UIMgr.JellyMon_Select( true );
			m_MatchMgr.SetTouchState( TouchState.JellyMonDrop );
			m_BrustJellyMon = this;
			if ( TutorialManager.Instance.isTutorial )
				TutorialManager.Instance.Tutorial_End();
		}
		else
		{
			m_UIMgr.JellyMon_Select( false );
			m_MatchMgr.SetTouchState( TouchState.Switching );
			m_BrustJellyMon = null;
		}
    }

	static public bool firstFullJellyMon = true;
	static public bool		JellyMon_Fly = false;
	/// <summary>
	/// Needs m_BrustJellyMon to have been set by OnMouseUp. The call is ignored during a switch
	/// touch, during another flight, or when the target already holds a JellyMon.
	/// </summary>
	static public void JellyMonDrop( Board bd )
	{
		if (SwitchingTouch)
			return;

		if ( JellyMon_Fly )
			return;

		if ( bd.m_Item is JellyMon)
			return;

		JellyMon_Fly = true;

		m_BrustJellyMon.TouchEffect.gameObject.SetActive( false );
		SoundManager.Instance.PlayEffect( "jellymon_jump" );
		UI_ThreeMatch.Instance.JellyMon_Select( false );

		m_BrustJellyMon.transform.position += new Vector3(0, 0, -1 );

		var TargetPos = bd.transform.position + new Vector3(0, 0, -1 );

		// The piece doubles in size over the first 0.5 s and shrinks back over the next 0.5 s,
		// while it moves linearly to the target for the whole second.
		var seq = DOTween.Sequence();
		seq.Insert( 0.0f, m_BrustJellyMon.transform.DOScale( 2.0f, 0.5f ).SetEase( Ease.OutCubic ) );
		seq.Insert( 0.5f, m_BrustJellyMon.transform.DOScale( 1f, 0.5f ).SetEase( Ease.InCubic ) );
			
		seq.Insert( 0.0f, m_BrustJellyMon.transform.DOMove( TargetPos, 1f ).SetEase( Ease.Linear ) );

		seq.OnComplete( 
		()=>
		{
			JellyMon_Fly = false;
			MatchManager.Instance.SetTouchState( TouchState.Switching );

			if ( m_BrustJellyMon.m_Board.m_IsJamBoard )
				bd.JamPanelCreate(0, false);

			m_BrustJellyMon.Animation_Stop();
			// The colour is picked before the count resets, and the piece spawned on the target
			// uses that same colour.
			var color = m_BrustJellyMon.GetColorRandom();
			m_BrustJellyMon.m_EatCnt = 0;
			m_BrustJellyMon.SetColor(color);

			AbilityManager.Instance.Ability_JellyMon( bd, 1 ,
			()=>
			{
				// Only after the ability finishes is the original cell's item destroyed, the
				// selection cleared and a new JellyMon of that colour generated on the target.
				m_BrustJellyMon.m_Board.ItemDestroy();
				m_BrustJellyMon = null;
				
				bd.GenItem( ItemType.JellyMon, color);
			} );
		} );
	}
}
