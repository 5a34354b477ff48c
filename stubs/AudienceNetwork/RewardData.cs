// Stand-in for Facebook Audience Network's RewardData (the FAN SDK is not on this machine): the user
// and currency the rewarded video's reward is given for.
namespace AudienceNetwork
{
    public class RewardData
    {
        public string UserId;
        public string Currency;
    }
}
