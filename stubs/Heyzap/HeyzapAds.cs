// Stand-in for the ad mediation SDK: its test suite only writes to the log.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void ShowMediationTestSuite()
        {
            Debug.Log("[Mediation] test suite shown");
        }
    }
}
