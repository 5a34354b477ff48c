// Stand-in for Unity Ads' placement content types (UnityEngine.Monetization). See Monetization.cs.
namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class PlacementContent
    {
        protected readonly string _placementId;

        public PlacementContent(string placementId)
        {
            _placementId = placementId;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        /// <summary>
        /// A ready placement plays to the end at once and reports Finished; it is then used up
        /// until the next Initialize. A placement that is not ready reports Failed.
        /// </summary>
        public void Show(ShowAdFinishCallback callback)
        {
            if (!Monetization.IsReady(_placementId))
            {
                callback?.Invoke(ShowResult.Failed);
                return;
            }

            Monetization.MarkShown(_placementId);
            callback?.Invoke(ShowResult.Finished);
        }
    }
}
