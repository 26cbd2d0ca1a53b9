// Rewards, links and ids of the game.
[System.Serializable]
public class ConfigurationData
{
    // Coin rewards
    public int rewardAdCoin;
    public int bannerRewardAdCoin;
    public int rewardShareCoin;
    public int rewardLikeCoin;
    public int rewardReviewCoin;

    // Links
    public string facebookLink;
    public string reviewPlayStoreLink;
    public string storeLink;

    public string leaderboardId;
    public bool validateCertificate;
}
