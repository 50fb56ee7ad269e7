// Stand-in for the Facebook sign-in manager: logging in always succeeds.
using System;

public class FaceBook_Manager
{
    public static FaceBook_Manager Instance = new FaceBook_Manager();
    public static bool isLoggedIn;

    public void FBLogin(Action<bool, string> callback)
    {
        isLoggedIn = true;
        Console.WriteLine("[Facebook] logged in");
        callback(true, "stand-in login");
    }

    public void FBLogout()
    {
        isLoggedIn = false;
        Console.WriteLine("[Facebook] logged out");
    }
}
