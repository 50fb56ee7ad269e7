// Stand-in for Unity Analytics' DataPrivacy: answers the privacy page request with a set address.
using System;

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        public static string PrivacyUrl = "https://example.org/privacy";

        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure)
        {
            Console.WriteLine("[DataPrivacy] privacy url " + PrivacyUrl);
            success(PrivacyUrl);
        }

        public static void FetchOptOutStatus()
        {
            Console.WriteLine("[DataPrivacy] opt-out status fetched");
        }
    }
}
