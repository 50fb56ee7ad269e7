/*
 * Holds the player's saved state and mirrors each field to SecurityPlayerPrefs under a fixed key.
 * Per-stage records (SSD) are stored as JSON through DataManager under sd_key plus the stage
 * number. Best star counts are cached in BestStars and also flattened into BestStartData, one
 * character per stage. SaveData_PlayerPrefs pushes that string back into each SSD and then writes
 * every field, while LoadData_PlayerPrefs reads them back with defaults and then rolls
 * CurrentPart/CurrentStage forward using fixed per-part stage counts.
 */
using DG.Tweening;

using System;


using System.Collections.Generic;

using System.Text;

using UnityEngine;



/// <summary>

/// Game

/// *Game Save & Load

/// </summary>

[Serializable]

public class GameData

{

    /// <summary>
    /// One character per stage, starting with stage 1, each the digit of that stage's best star
    /// count; "320" means stage 1 has 3, stage 2 has 2 and stage 3 has 0. It is parsed with `-
    /// '0'`, so the layout only holds while every count is 0 to 9.
    /// </summary>
    public string BestStartData;



    public int MyGold; //소지 골드(젬)

    public int MyStar; //소지 하트(스타)

    /// <summary>
    /// Save and load touch exactly indices 0 to 2, so the list needs at least three entries before
    /// SaveData_PlayerPrefs runs; LoadData_PlayerPrefs fills it to exactly three.
    /// </summary>
    public List<int> MyItemCnt = new List<int>(); //소지 인게임 아이템 수량



    /// <summary>
    /// Together with CurrentStage, this is adjusted at the end of LoadData_PlayerPrefs so that
    /// CurrentStage stays within the part's stage count.
    /// </summary>
    public int CurrentPart;

    public int CurrentStage;





    public int NowMissionLevel;





    public bool GamePlayFirst;







    public bool LoginChk;



    public bool AdsFreeChk;

    public int AdsFreeDisplayCnt;

    public int FreeRewardnowindex;



    public bool RateRecodeChk;

    public int RatePopupStage;



    public bool sharechk;

    public int AcvStageIndex;

    public int AcvStarIndex;

    public int AcvComboIndex;

    public int AcvScoreIndex;

    public int MyBestScore;

    public bool Bg_Snd;

    public bool Effect_Snd;



    public int Notification;





    public bool Packageitem1buychk;

    public bool Packageitem2buychk;

    public bool Packageitem3buychk;

    public bool Packageitem4buychk;

    public bool Packageitem5buychk;

    public bool Packageitem6buychk;

    public bool Packageitem7buychk;

    public bool Packageitem8buychk;



    public int HotTimeDay;

    public bool HotTimeHour1;

    public bool HotTimeHour2;

    public bool HotTimeHour3;



    public bool ItemTutorial1;

    public bool ItemTutorial2;

    public bool ItemTutorial3;



    public bool isUsedFacebookCoupon;    //페이스북 이용 여부





    /// <summary>
    /// A lazy cache keyed by stage number and filled from SSD records on first access. JsonIgnore
    /// keeps it, like sd_key, out of any JSON made from this object.
    /// </summary>
    [JsonFx.Json.JsonIgnore] public Dictionary<int, int> BestStars = new Dictionary<int, int>();

    

    /// <summary>
    /// The record for stage 7 is stored under the key "SSD_7".
    /// </summary>
    [JsonFx.Json.JsonIgnore] private string sd_key = "SSD_";    //세이브데이타 접근 프리픽스



    #region SSD

    /// <summary>

    /// 세이브데이타 불러오기

    /// </summary>

    /// <param name="stage"></param>

    /// <returns></returns>

    public SSD SSD_GetData(int stage)

    {

        //미션스테이지는 세이브데이타에 접근하지 않도록 체크

        if (stage > 10000)

        {

            // The check only logs; the method still goes on to read the record.
            Debug.LogError("GetData : 미션스테이지는 세이브데이타에 접근하지 않도록 해주세요!");

        }



        // SSD_Load gives back the default value when nothing is stored under the key or the stored
        // JSON fails to parse. A fresh SSD then stands in, so callers get zeroed counters instead
        // of null.
        SSD sd = SSD_Load(stage);

        if (sd == null)

        {

            sd = new SSD();

        }



        return sd;

    }



    /// <summary>

    /// 세이브데이타 저장하기

    /// </summary>

    /// <param name="stage"></param>

    /// <param name="sd"></param>

    public void SSD_Save(int stage, SSD sd)

    {

        //미션스테이지는 세이브데이타에 접근하지 않도록 체크

        if (stage > 10000)

        {

            Debug.LogError("Save : 미션스테이지는 세이브데이타에 접근하지 않도록 해주세요!");

        }



        // This key must match the one built by SSD_Load and the *_Plus methods, or the records
        // would be written and read from different entries.
        DataManager.SaveToPlayerPrefs<SSD>(sd_key + stage.ToString(), sd);

    }



    /// <summary>

    /// 세이브데이타 불러오기-로드

    /// </summary>

    /// <param name="stage"></param>

    /// <returns></returns>

    public SSD SSD_Load(int stage)

    {

        //미션스테이지는 세이브데이타에 접근하지 않도록 체크

        if (stage > 10000)

        {

            Debug.LogError("Load : 미션스테이지는 세이브데이타에 접근하지 않도록 해주세요!");

        }



        return (DataManager.LoadFromPlayerPrefs<SSD>(sd_key + stage.ToString()));

    }



    /// <summary>

    /// 세이브데이타 통계냈을때 
    /// 해당 스테이지 총 플레이수 +1

    /// </summary>

    /// <param name="stage"></param>

    /// <returns></returns>

    public int SSD_TotalPlayCnt_Plus(int stage)

    {

        // Read-modify-write on the stored record. `sd_key + stage` builds the same key text as
        // SSD_Save, but this path saves directly and so skips the over-10000 log.
        SSD sd = SSD_GetData(stage);

        sd.TotalPlayCnt++;

        DataManager.SaveToPlayerPrefs<SSD>(sd_key + stage, sd);

        return sd.TotalPlayCnt;

    }



    /// <summary>

    /// 세이브데이타 통계냈을때 
    /// 해당 스테이지 총 클리어수 +1

    /// </summary>

    /// <param name="stage"></param>

    /// <returns></returns>

    public int SSD_TotalClearCnt_Plus(int stage)

    {

        SSD sd = SSD_GetData(stage);

        sd.TotalClearCnt++;

        DataManager.SaveToPlayerPrefs<SSD>(sd_key + stage, sd);

        return sd.TotalClearCnt;

    }



    /// <summary>

    /// 세이브데이타 통계냈을때 
    /// 해당 스테이지 총 실패한수 +1

    /// </summary>

    /// <param name="stage"></param>

    /// <returns></returns>

    public int SSD_TotalFailCnt_Plus(int stage)

    {

        SSD sd = SSD_GetData(stage);

        sd.TotalFailCnt++;

        DataManager.SaveToPlayerPrefs<SSD>(sd_key + stage, sd);

        return sd.TotalFailCnt;

    }



    /// <summary>
    /// After the first call for a stage, the cached value is returned even if the SSD record
    /// changes later.
    /// </summary>
    public int GetBestStarCount(int stage)
    {
        if(!BestStars.ContainsKey(stage))
            BestStars.Add(stage, SSD_GetData(stage).BestStartCnt);


        return BestStars[stage];
    }
    /// <summary>
    /// 스테이지 최고 별 개수 갱신
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="starCount"></param>
    /// <param name="isGoogleLoad"></param>
    public void SetBestStarCount(int stage, int starCount, bool isGoogleLoad = false)
    {
        // A loader's first entry for a stage is taken as given; otherwise the value never falls
        // below the stage's SSD record, and after that it only ever rises.
        if (!BestStars.ContainsKey(stage))
        {
            BestStars.Add(stage, isGoogleLoad ? starCount : Mathf.Max(starCount, SSD_GetData(stage).BestStartCnt));
        }
        else
        {
            // For example, if the cache holds 2, a starCount of 1 leaves it at 2 and a starCount
            // of 3 raises it to 3.
            if (BestStars[stage] < starCount)
                BestStars[stage] = starCount;
        }

     

        // Outside loading, the whole string is rebuilt and stored at once under "BestStartData".
        // The loop runs i from 0 through StageItemManager.Instance.CurrentStage and so covers
        // stages 1 to CurrentStage+1; a CurrentStage of 2 gives three digits. Any stage missing
        // from the cache is filled from its SSD first.
        if (!isGoogleLoad)
        {
            BestStartData = string.Empty;

            System.Text.StringBuilder result = new System.Text.StringBuilder();
            for (int i = 0; i <= StageItemManager.Instance.CurrentStage; i++)
            {
                if (!BestStars.ContainsKey(i + 1))
                    BestStars.Add(i + 1, SSD_GetData(i + 1).BestStartCnt);
                result.Append(BestStars[i + 1].ToString());
            }

            BestStartData = result.ToString();
            SecurityPlayerPrefs.SetString("BestStartData", BestStartData);
        }
    }

    #endregion



    #region PlayerPref 외부 변수 데이터

    /// <summary>
    /// Writes every field under the same keys LoadData_PlayerPrefs reads, including the spellings
    /// "CurrenPart" and "GamePalyFirst"; renaming one key on only one side would reset that value
    /// on load. SecurityPlayerPrefs.Save() is called once, at the end.
    /// </summary>
    public void SaveData_PlayerPrefs()

    {

        // Each stage record takes its BestStartCnt from the string and keeps its other fields.
        for (int i = 1; i <= BestStartData.Length; i++)

        {

            SSD sd = SSD_GetData(i);

            sd.BestStartCnt = (BestStartData[i - 1] - '0');

            // Passing true stops SetBestStarCount from rebuilding and rewriting BestStartData
            // while this loop is reading it. If the stage is already cached, the cached value can
            // only rise.
            SetBestStarCount(i, sd.BestStartCnt, true);

            SSD_Save(i, sd);

        }



        //데이터변수 저장

        SecurityPlayerPrefs.SetInt("MyGold", MyGold);

        SecurityPlayerPrefs.SetInt("MyStar", MyStar);

        for (int i = 0; i < 3; i++)

        {

            // Throws if MyItemCnt holds fewer than three entries.
            SecurityPlayerPrefs.SetInt("MyItem" + i, MyItemCnt[i]);

        }

        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);

        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);



        SecurityPlayerPrefs.SetInt("nowmissionlevel", NowMissionLevel);



        SecurityPlayerPrefs.SetBool("GamePalyFirst", GamePlayFirst);



        SecurityPlayerPrefs.SetBool("Login", LoginChk);

        SecurityPlayerPrefs.SetBool("addfreechk", AdsFreeChk);

        SecurityPlayerPrefs.SetInt("Addfreepopupcnt", AdsFreeDisplayCnt);

        SecurityPlayerPrefs.SetInt("FreeRewardnowindex", FreeRewardnowindex);

        SecurityPlayerPrefs.SetBool("raterecodechk", RateRecodeChk);

        SecurityPlayerPrefs.SetInt("RatePopupStage", RatePopupStage);

        SecurityPlayerPrefs.SetBool("sharechk", sharechk);



        SecurityPlayerPrefs.SetInt("AcvStageIndex", AcvStageIndex);

        SecurityPlayerPrefs.SetInt("AcvStarIndex", AcvStarIndex);

        SecurityPlayerPrefs.SetInt("AcvComboIndex", AcvComboIndex);

        SecurityPlayerPrefs.SetInt("AcvScoreIndex", AcvScoreIndex);

        SecurityPlayerPrefs.SetInt("GPGSmybestscore", MyBestScore);

        SecurityPlayerPrefs.SetBool("isBGM", Bg_Snd);

        SecurityPlayerPrefs.SetBool("isEffect", Effect_Snd);



        SecurityPlayerPrefs.SetInt("notification", Notification);





        //아이템별 구매 여부

        SecurityPlayerPrefs.SetBool("Packageitem1buychk", Packageitem1buychk);

        SecurityPlayerPrefs.SetBool("Packageitem2buychk", Packageitem2buychk);

        SecurityPlayerPrefs.SetBool("Packageitem3buychk", Packageitem3buychk);

        SecurityPlayerPrefs.SetBool("Packageitem4buychk", Packageitem4buychk);

        SecurityPlayerPrefs.SetBool("Packageitem5buychk", Packageitem5buychk);

        SecurityPlayerPrefs.SetBool("Packageitem6buychk", Packageitem6buychk);

        SecurityPlayerPrefs.SetBool("Packageitem7buychk", Packageitem7buychk);

        SecurityPlayerPrefs.SetBool("Packageitem8buychk", Packageitem8buychk);



        //할인 시간

        SecurityPlayerPrefs.SetInt("HotTimeDay", HotTimeDay);

        SecurityPlayerPrefs.SetBool("HotTimeHour1", HotTimeHour1);

        SecurityPlayerPrefs.SetBool("HotTimeHour2", HotTimeHour2);

        SecurityPlayerPrefs.SetBool("HotTimeHour3", HotTimeHour3);



        //튜토리얼

        SecurityPlayerPrefs.SetBool("ItemTutorial1", ItemTutorial1);

        SecurityPlayerPrefs.SetBool("ItemTutorial2", ItemTutorial2);

        SecurityPlayerPrefs.SetBool("ItemTutorial3", ItemTutorial3);



        SecurityPlayerPrefs.SetBool("isUsedFacebookCoupon", isUsedFacebookCoupon);



        SecurityPlayerPrefs.Save();

    }





    /// <summary>
    /// With isSave true, the star string is rebuilt from the SSD records and is neither stored nor
    /// loaded into BestStars. With isSave false, the stored string is read and seeds the cache. All
    /// other fields are then read with their defaults.
    /// </summary>
    public void LoadData_PlayerPrefs(bool isSave = false)

    {



        if (isSave)

        {

            int stage = 0;



            BestStartData = string.Empty;



            System.Text.StringBuilder result = new System.Text.StringBuilder();



            // Only the number of entries in the mission-type dictionary counts here, not its keys.
            // With 120 entries, stages 1 to 120 are read in order, each giving its BestStartCnt as
            // text.
            foreach (KeyValuePair<string, MissionType> temp in GameManager.Instance.m_WorldData.m_DicMissionType)

            {

                stage++;



                result.Append(SSD_GetData(stage).BestStartCnt.ToString());

            }



            BestStartData = result.ToString();

        }

        else

        {

            BestStartData = SecurityPlayerPrefs.GetString("BestStartData", string.Empty);



            for (int i = 1; i <= BestStartData.Length; i++)

            {

                // For "31", stage 1 gets 3 and stage 2 gets 1. The true flag takes each first
                // value as given instead of comparing it with the SSD record.
                SetBestStarCount(i, BestStartData[i - 1] - '0', true);

            }

        }





        //데이터 변수 로드

        MyGold = SecurityPlayerPrefs.GetInt("MyGold", 0);

        MyStar = SecurityPlayerPrefs.GetInt("MyStar", 0);



        //파워업아이템 기본 셋팅

        MyItemCnt.Clear();



        // The list is cleared first, so it always ends with exactly three counts, each defaulting
        // to 0.
        for (int i = 0; i < 3; i++)

        {

            MyItemCnt.Add(SecurityPlayerPrefs.GetInt("MyItem" + i, 0));

        }



        CurrentPart = SecurityPlayerPrefs.GetInt("CurrenPart", 0);

        CurrentStage = SecurityPlayerPrefs.GetInt("CurrentStage", 0);



        NowMissionLevel = SecurityPlayerPrefs.GetInt("nowmissionlevel", 0);



        GamePlayFirst = SecurityPlayerPrefs.GetBool("GamePalyFirst", true);



        LoginChk = SecurityPlayerPrefs.GetBool("Login", false);

        AdsFreeChk = SecurityPlayerPrefs.GetBool("addfreechk", false);

        AdsFreeDisplayCnt = SecurityPlayerPrefs.GetInt("Addfreepopupcnt", 0);

        FreeRewardnowindex = SecurityPlayerPrefs.GetInt("FreeRewardnowindex", 0);

        RateRecodeChk = SecurityPlayerPrefs.GetBool("raterecodechk", false);

        // Once the rating has been recorded, RatePopupStage is not read and keeps its in-memory
        // value. Otherwise it defaults to stage 24.
        if (!RateRecodeChk)

        {

            RatePopupStage = SecurityPlayerPrefs.GetInt("RatePopupStage", 24);

        }

        sharechk = SecurityPlayerPrefs.GetBool("sharechk", false);



        AcvStageIndex = SecurityPlayerPrefs.GetInt("AcvStageIndex", 0);

        AcvStarIndex = SecurityPlayerPrefs.GetInt("AcvStarIndex", 0);

        AcvComboIndex = SecurityPlayerPrefs.GetInt("AcvComboIndex", 0);

        AcvScoreIndex = SecurityPlayerPrefs.GetInt("AcvScoreIndex", 0);

        MyBestScore = SecurityPlayerPrefs.GetInt("GPGSmybestscore", 0);

        Bg_Snd = SecurityPlayerPrefs.GetBool("isBGM", true);

        Effect_Snd = SecurityPlayerPrefs.GetBool("isEffect", true);



        Notification = SecurityPlayerPrefs.GetInt("notification", 1);





        //아이템별 구매 여부

        Packageitem1buychk = SecurityPlayerPrefs.GetBool("Packageitem1buychk", false);

        Packageitem2buychk = SecurityPlayerPrefs.GetBool("Packageitem2buychk", false);

        Packageitem3buychk = SecurityPlayerPrefs.GetBool("Packageitem3buychk", false);

        Packageitem4buychk = SecurityPlayerPrefs.GetBool("Packageitem4buychk", false);

        Packageitem5buychk = SecurityPlayerPrefs.GetBool("Packageitem5buychk", false);

        Packageitem6buychk = SecurityPlayerPrefs.GetBool("Packageitem6buychk", false);

        Packageitem7buychk = SecurityPlayerPrefs.GetBool("Packageitem7buychk", false);

        Packageitem8buychk = SecurityPlayerPrefs.GetBool("Packageitem8buychk", false);



        //할인 시간

        HotTimeDay = SecurityPlayerPrefs.GetInt("HotTimeDay", 0);

        HotTimeHour1 = SecurityPlayerPrefs.GetBool("HotTimeHour1", false);

        HotTimeHour2 = SecurityPlayerPrefs.GetBool("HotTimeHour2", false);

        HotTimeHour3 = SecurityPlayerPrefs.GetBool("HotTimeHour3", false);



        //튜토리얼

        ItemTutorial1 = SecurityPlayerPrefs.GetBool("ItemTutorial1", false);

        ItemTutorial2 = SecurityPlayerPrefs.GetBool("ItemTutorial2", false);

        ItemTutorial3 = SecurityPlayerPrefs.GetBool("ItemTutorial3", false);



        isUsedFacebookCoupon = SecurityPlayerPrefs.GetBool("isUsedFacebookCoupon", false);



        // Parts are checked in ascending order, so one load can roll over several parts. Starting
        // from part 0, stage 120: 120 > 50 gives part 1, stage 70; 70 > 50 gives part 2, stage 20;
        // 20 is not above 100, so it stops. A stage equal to the count, such as 50 in part 0,
        // stays where it is. A part of 7 or more is never changed.
        int[] partStageCount = { 50, 50, 100, 100, 50, 50, 100 };

        for (int i = 0; i < partStageCount.Length; i++)

        {

            if (CurrentPart == i)

            {

                if (CurrentStage > partStageCount[i])

                {

                    CurrentPart++;

                    CurrentStage -= partStageCount[i];

                }

            }

        }

    }



    #endregion



}
