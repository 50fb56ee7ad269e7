// Stand-in for the AdMob ads manager: records which ads are shown and prints each call.
using System;

/// <summary>
/// Each call just prints a line; MediumShown follows medium show and hide.
/// </summary>
public class AdMob_Manager
{
    public static AdMob_Manager Instance = new AdMob_Manager();

    public bool MediumShown;

    public void Init_Banner()
    {
        Console.WriteLine("[AdMob] banner loaded");
    }

    public void AdMob_Banner_Show()
    {
        Console.WriteLine("[AdMob] banner shown");
    }

    public void AdMob_Banner_Hide()
    {
        Console.WriteLine("[AdMob] banner hidden");
    }

    public void AdMob_Medium_Show()
    {
        MediumShown = true;
        Console.WriteLine("[AdMob] medium shown");
    }

    public void AdMob_Medium_Hide()
    {
        MediumShown = false;
        Console.WriteLine("[AdMob] medium hidden");
    }

    public void AdMob_Interstitial_Show()
    {
        Console.WriteLine("[AdMob] interstitial shown");
    }
}
