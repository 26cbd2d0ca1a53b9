// Every text the game shows, in all its languages.
[System.Serializable]
public class GameTextData
{
    /// <summary>
    /// Each field is read through LocalizedText.Text, so an entry whose current-language string is
    /// empty shows its English one. Unity serialization matches these public fields by name, so
    /// renaming one drops its texts from existing data.
    /// </summary>
    public LocalizedText CoinReceived;
    public LocalizedText FacebookLike;
    public LocalizedText Fail;
    public LocalizedText FreeCharacter;
    public LocalizedText IAPRestore;
    public LocalizedText Language;
    public LocalizedText LanguageText;
    public LocalizedText MakeBiggerPlanet;
    public LocalizedText NewRecord;
    public LocalizedText NoAds;
    public LocalizedText Off;
    public LocalizedText On;
    public LocalizedText Quit;
    public LocalizedText Record;
    public LocalizedText SaveLife;
    public LocalizedText Setting;
    public LocalizedText Sound;
    public LocalizedText Success;
    public LocalizedText TapToExit;
    public LocalizedText TapToRestart;
    public LocalizedText Taptic;
    public LocalizedText UnderBannerLike;
    public LocalizedText UnderBannerNoAds;
    public LocalizedText UnderBannerReview;
    public LocalizedText UnderBannerRewardAds;
    public LocalizedText UnderBannerShare;
    public LocalizedText UnderBannerShareNoReward;
    public LocalizedText UnlockByCoin;
    public LocalizedText WatchAd;

    // Home, challenge and popup panels
    public LocalizedText Play;
    public LocalizedText Unlock;
    public LocalizedText Challenge;
    public LocalizedText Stage;
    public LocalizedText Confirm;
    public LocalizedText Cancel;
}
