/*
 * Drives a popup's close animations through Animator bool parameters and handles what follows once
 * the popup is popped off Popup_Manager's stack. MoveToBottom and ComeBackGame set TO_BOTTOM or
 * COMEBACK_GAME. Popup_pop_WorldMap and Popup_pop_Game clear the matching flag, pop the popup,
 * then end, advance or restart play according to GameManager's flags.
 */
using UnityEngine;

public class Parent_Pop : MonoBehaviour {

    Animator ani;	// Use this for initialization
    void Start ()
    {
        // The Animator is cached in Start, so the animation methods need Start to have run first.
        ani = GetComponent<Animator>();
	}

    public void MoveToBottom()
    {
        ani.SetBool("TO_BOTTOM", true);
    }

    public void ComeBackGame()
    {
        ani.SetBool("COMEBACK_GAME", true);
    }

    public void Vib_Start()
    {
        ani.SetBool("VIB_CHK", true);
    }

    public void Vib_End()
    {
        ani.SetBool("VIB_CHK", false);
    }

    public void Popup_pop_WorldMap()//월드맵으로 갈시
    {   
        ani.SetBool("TO_BOTTOM", false);
        Popup_Manager.INSTANCE.Popup_Pop();
        if (GameManager.Instance.m_CrruntUI.m_GameState == GAMESTATE.ThreeMatch)
        {
            // Play advances only when next-stage play was requested and the finished stage is the
            // one right after TotalnowStage; otherwise the match is ended.
            if (GameManager.Instance.m_playnextdir && MatchManager.Instance.m_StageIndex == StageItemManager.Instance.TotalnowStage + 1)
            {
                StageItemManager.Instance.DirNextStage();
                GameManager.Instance.newstageclear = false;            
            }
            else
            {
                MatchManager.Instance.EndGame();
            }
        }
        // Cleared in every case, so the request does not carry over to the next popup.
        GameManager.Instance.m_playnextdir = false;
    }

    public void Popup_pop_Game()//인게임으로 갈시
    {
        ani.SetBool("COMEBACK_GAME", false);
        Popup_Manager.INSTANCE.Popup_Pop();


        // Any one of the restart, replay or special-mission-start flags triggers a new game; with
        // none set, the popup just closes.
        if (GameManager.Instance.m_restatchk || GameManager.Instance.m_replaychk || GameManager.Instance.m_specialmissionstart)
        {
            if (GameManager.Instance.m_specialmissionchk)
            {
                // Special mission ids are built from 10000, the part and the level: part 2 at
                // level 3 gives 10023, and stage 10024 is started.
                int specialmissionStart = 10000 + (StageItemManager.Instance.CurrentPart * 10) + GameManager.Instance.m_GameData.NowMissionLevel;

                if (GameManager.Instance.m_CrruntUI.m_GameState == GAMESTATE.ThreeMatch)
                {
                    MatchManager.Instance.StartGame(specialmissionStart + 1);
                }
                else
                {
                    GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
                    GameManager.Instance.GameStart(specialmissionStart + 1);
                }
            }
            else
            {
                MatchManager.Instance.StartGame(MatchManager.Instance.m_StageIndex);
            }
            //오늘의 미션
            GameManager.Instance.m_specialmissionstart = false;
            // All three trigger flags are reset so the restart happens only once.
            GameManager.Instance.m_restatchk = false;
            GameManager.Instance.m_replaychk = false;
        }
        
    }
}
