// Stand-in for the IGAWorks push manager: prints whether notifications are on.
using System;

public class IGAWorks_Manager
{
    public static IGAWorks_Manager instance = new IGAWorks_Manager();

    public void SetNotificationIcon(bool on)
    {
        Console.WriteLine("[IGAWorks] notification " + (on ? "on" : "off"));
    }
}
