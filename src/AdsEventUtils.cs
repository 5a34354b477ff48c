/// <summary>
/// Routes the result of any network's ad back to the game-over screen. Every method does nothing
/// when the scene has no ShowGameOver.
/// </summary>
public static class AdsEventUtils
{
    /// <summary>
    /// A completed rewarded video grants the award that ShowGameOver recorded before the video.
    /// </summary>
    public static void FinishVideoAdsAction()
    {
        var showGameOver = ShowGameOver.Instance;
        if (showGameOver == null)
        {
            return;
        }

        switch (showGameOver.VideoAwardType)
        {
            case VideoAward.Continue:
                showGameOver.ContinueAfterVideo();
                break;
            case VideoAward.GetItem:
                showGameOver.GetItemAfterVideo();
                break;
            case VideoAward.Claimx4:
                showGameOver.ClaimX4AfterVideo();
                break;
        }
    }

    /// <summary>
    /// A rewarded video that ended without the reward takes the fail path of the same award.
    /// </summary>
    public static void FailVideoAdsAction()
    {
        var showGameOver = ShowGameOver.Instance;
        if (showGameOver == null)
        {
            return;
        }

        switch (showGameOver.VideoAwardType)
        {
            case VideoAward.Continue:
                showGameOver.WatchVideoContinueFail();
                break;
            case VideoAward.GetItem:
                showGameOver.GetItemVideoFail();
                break;
            case VideoAward.Claimx4:
                showGameOver.ClaimX4VideoFail();
                break;
        }
    }

    /// <summary>
    /// An interstitial is shown in front of the claim popup, so closing it opens the popup.
    /// </summary>
    public static void FinishInterstitialAction()
    {
        var showGameOver = ShowGameOver.Instance;
        if (showGameOver == null)
        {
            return;
        }

        showGameOver.ShowClaimPopup();
    }
}
