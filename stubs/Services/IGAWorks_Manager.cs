// Stand-in for the IGAWorks push manager: records whether notifications are on.
using System;

public class IGAWorks_Manager
{
    public static IGAWorks_Manager instance = new IGAWorks_Manager();

    public bool NotificationIcon;

    public void SetNotificationIcon(bool on)
    {
        NotificationIcon = on;
        Console.WriteLine("[IGAWorks] notification " + (on ? "on" : "off"));
    }
}
