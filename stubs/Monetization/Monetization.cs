// Stand-in for Unity Ads' UnityEngine.Monetization API (the Unity Ads SDK is not on this machine).
// Serves test ads only: after Initialize(gameId, testMode: true) every placement is ready; after an
// Initialize without test mode (or none) nothing is. The latest Initialize decides. A shown placement
// reports ShowResult.Finished to its callback at once and is not ready again until the next
// Initialize. Reset() clears the static state (the tests call it between tests).
using System.Collections.Generic;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        private static bool _testMode;
        private static readonly HashSet<string> _shownPlacements = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            _testMode = testMode;
            _shownPlacements.Clear();
        }

        public static bool IsReady(string placementId)
        {
            return _testMode && !_shownPlacements.Contains(placementId);
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return new ShowAdPlacementContent(placementId);
        }

        public static void Reset()
        {
            _testMode = false;
            _shownPlacements.Clear();
        }

        internal static void MarkShown(string placementId)
        {
            _shownPlacements.Add(placementId);
        }
    }
}
