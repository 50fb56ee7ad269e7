/// <summary>
/// Index of each popup in Popup_Manager.popup_list.
/// </summary>
public enum PopupType
{
    /// <summary>
    /// Keep members in the same order as popup_list: inserting or moving one shifts every later
    /// index, so the wrong popup opens.
    /// </summary>
    PopupMission,
    PopupOption,
    PopupLanguage,
    PopupNotice,
    PopupOneButton,
    PopupTwoButton,
    /// <summary>
    /// The world map's Mission button opens this one for the daily mission.
    /// </summary>
    PopupNormal,
    PopupMissionReward,
    PopupRewardGold,
    PopupGuide,
    PopupPrivacyPolicy,
    PopupGateWay,
    PopupGameClear,
    PopupGameFail,
    PopupTermsofService,
    PopupItemBuy,
    PopupLoading,
    PopupPause,
}
