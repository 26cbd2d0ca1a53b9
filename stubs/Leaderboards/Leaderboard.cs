// Stand-in for the platform leaderboard: keeps the reported scores and counts how often it was shown.
using System.Collections.Generic;
using UnityEngine;

namespace Leaderboards
{
    public static class Leaderboard
    {
        public static List<long> Reported = new List<long>();
        public static int Shown;

        public static void ReportScore(string boardId, long score)
        {
            Reported.Add(score);
            Debug.Log("[Leaderboard] " + boardId + " score " + score);
        }

        public static void Show(string boardId)
        {
            Shown++;
            Debug.Log("[Leaderboard] " + boardId + " shown");
        }
    }
}
