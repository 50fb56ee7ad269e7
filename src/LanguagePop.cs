/*
 * Shows a language picker popup. Init marks the active language by turning on one sprite in
 * languagelist. Each language button switches TableDataManager's text to a locale code and then
 * reruns Init, so the marker and the localized title follow the new language. Closing goes through
 * the Parent_Pop animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguagePop : BackClickPop
{
    public int nowLanguageindex;
    public UILabel titletxt;
    public List<UISprite> languagelist = new List<UISprite>();

    public void Init()
    {
        // Read from TableDataManager, so the marker shows whatever language the table manager
        // holds. languagelist must be ordered by LOCALIZE_DATA_TYPE value, and a value past its
        // end throws.
        nowLanguageindex = (int)Singleton<TableDataManager>.Instance.currentLanguage;

        for (int i = 0; i < languagelist.Count; i++)
        {
            languagelist[i].gameObject.SetActive(false);            
        }
        languagelist[nowLanguageindex].gameObject.SetActive(true);
        
        // Fetched again on each call, so after a switch the title uses the newly selected table;
        // FontSetting is then run on the label's FontManager.
        titletxt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(184);
        titletxt.GetComponentInChildren<FontManager>().FontSetting();
    }

    public void ko_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.KOREAN;
        // Each handler passes its locale code and then calls Init, which reassigns
        // nowLanguageindex from currentLanguage, so the marker shows what LocalTextSetting left in
        // the manager.
        Singleton<TableDataManager>.Instance.LocalTextSetting("ko");  
        Init();
    }

    public void en_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.ENGLISH;
        Singleton<TableDataManager>.Instance.LocalTextSetting("en");
        Init();
    }

    public void ja_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.JAPANESE;
        Singleton<TableDataManager>.Instance.LocalTextSetting("ja");
        Init();
    }

    public void ch_tw_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.CHINESE_TWO;
        Singleton<TableDataManager>.Instance.LocalTextSetting("zh_TW");
        Init();
    }

    public void ch_cn_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.CHINESE_SIM;
        Singleton<TableDataManager>.Instance.LocalTextSetting("zh_CN");
        Init();
    }

    public void de_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.GERMAN;
        Singleton<TableDataManager>.Instance.LocalTextSetting("de");
        Init();
    }

    public void fr_Click()
    {
        nowLanguageindex = (int)TableDataManager.LOCALIZE_DATA_TYPE.FRENCH;
        Singleton<TableDataManager>.Instance.LocalTextSetting("fr");
        Init();
    }

    public override void BackButtonClick()
    {
        ExitClick();
    }

    public void ExitClick()
    {
        GetComponent<Parent_Pop>().MoveToBottom();
    }
}
