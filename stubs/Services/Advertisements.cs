// Stand-in for the ad service (not the real one): it shows nothing, it records and prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>How many ads were shown since the world was cleared.</summary>
        public static int shown;

        public static void Show()
        {
            shown++;
            Console.WriteLine("Advertisement shown");
        }
    }
}
