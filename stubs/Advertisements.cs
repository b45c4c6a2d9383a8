// Stand-in for the Unity Ads service: there is no ad server; showing an ad writes one console
// line naming its placement.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
        }

        public static void Show()
        {
            Show("default");
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("Ad shown: " + placementId);
        }
    }
}
