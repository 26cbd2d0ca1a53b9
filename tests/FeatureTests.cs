/*
 * Drives the game end to end through a GameHost. Each test makes a fresh save with Play.NewSave
 * and brings the scene to the title, home or a running game. It then sends text commands through
 * Execute ("click", "wait", "swipe", "key", "focus", "tap") and matches substrings of the screen
 * text each command returns, so labels and separators such as "phase Waiting | score 1" must stay
 * exactly as they are. Saved values are read back with Play.Saved, and each test ends with
 * Play.Delete on its save. Static counters on Leaderboard and NativeShare are read as a baseline
 * before acting rather than assumed to be zero.
 */
using System.Linq;
using GarleTraSDK.ChannelSDK.Common;
using Leaderboards;
using UnityEngine;
using Xunit;

// One test for each thing a player can do, through the scene the start builds.
public class FeatureTests
{
    /// <summary>
    /// Title on a new save shows the Starting phase with the tutorial line. ToHome on the same save
    /// lands on Home with the play button first in the buttons list.
    /// </summary>
    [Fact]
    public void TitleTapStartsTheTutorialThenHome()
    {
        string save = Play.NewSave();
        string screen = Play.Title(save).Screen();
        Assert.Contains("phase Starting", screen);
        Assert.Contains("Stack the blocks and make the planet bigger!", screen);

        screen = Play.ToHome(save).Screen();
        Assert.Contains("phase Home", screen);
        Assert.Contains("buttons: homeUI/playButton", screen);
        Play.Delete(save);
    }

    [Fact]
    public void TutorialWaitsGuidesAndEndsAtScoreFour()
    {
        string save = Play.NewSave();
        GameHost host = Play.Title(save);
        Play.UntilPhase(host, GamePhase.Waiting);
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        GameController game = host.Scene.Get<GameController>();
        float gap = blocks.DistanceBetweenBlocks;
        // In the tutorial's Waiting phase the gap must stay the same to three decimals after three
        // seconds, so nothing falls before the player acts.
        host.Execute("wait 3");
        Assert.Equal(gap, blocks.DistanceBetweenBlocks, 3);

        // Once Fits(host, 4) holds, the run must be slowed to gameSpeed 0.2, with the tap guide
        // looping and the current block not grey.
        Play.Until(host, () => Play.Fits(host, 4));
        Assert.Equal(0.2f, game.gameSpeed);
        Assert.Equal("TapGuideLoop", host.Scene.Get<UI>().tutorialUI.tapGuideAnimator.CurrentState);
        Assert.NotEqual(Color.grey, blocks.CurrentBlock.Color);

        // The score starts at 1 and each fitted tap adds one, so three taps reach 4.
        // tutorialPlayed must still be false after two taps and turn true only on the third.
        for (int i = 0; i < 2; i++) Play.TapOnFit(host);
        Assert.False(Play.Saved(save).tutorialPlayed);
        string screen = Play.TapOnFit(host);
        Assert.True(Play.Saved(save).tutorialPlayed);
        Assert.Contains("[playUI] currentScore: \"4\"", screen);
        // After the tutorial the gap must shrink by more than 0.3 within one second, so blocks
        // fall again.
        gap = blocks.DistanceBetweenBlocks;
        host.Execute("wait 1");
        Assert.True(blocks.DistanceBetweenBlocks < gap - 0.3f);
        Play.Delete(save);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartPlaysTheThemeOnScreenWithABannerForAdsPlayers(bool noads)
    {
        string save = Play.NewSave();
        // The lambda edits the save's player data for this case, setting noads to the theory
        // value.
        GameHost host = Play.ToHome(save, p => p.noads = noads);
        // One left swipe moves to Ocean. Starting a game then saves it as currentThemeIndex 1, the
        // same index read from themeDatas below.
        Assert.Contains("themeText: \"Ocean\"", host.Execute("swipe left"));
        string screen = Play.StartGame(host);

        Assert.Contains("[playUI]", screen);
        // The banner must appear exactly when the player has ads: with noads false the screen
        // holds "| banner", and with noads true it must not.
        Assert.Equal(!noads, screen.Contains("| banner"));
        Assert.Equal(1, Play.Saved(save).currentThemeIndex);
        ThemeData ocean = host.Scene.Get<DataManager>().themeDatas[1];
        // The current block's top colour must be one of Ocean's skin colours, so the swiped theme
        // is the one drawn.
        Color top = host.Scene.Get<BlockHolder>().CurrentBlock.topMaterial.color;
        Assert.Contains(top, ocean.BlockSkin.blockSkinItemDatas.Select(s => s.topColor));
        Play.Delete(save);
    }

    [Fact]
    public void TapOnFitSeatsTheBlockScoresAndSpeedsUp()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        GameController game = host.Scene.Get<GameController>();
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        GamePlayData rules = host.Scene.Get<DataManager>().gamePlayData;
        // Both blocks are taken before the tap. Afterwards the block that was next must hold the
        // seated one as its Child and become CurrentBlock.
        Block seated = blocks.CurrentBlock, taking = blocks.NextBlock;

        // A fit raises the score from 1 to 2 and starts a combo of 1.
        string screen = Play.TapOnFit(host);
        Assert.Contains("score 2", screen);
        Assert.Contains("currentScore: \"2\"", screen);
        Assert.Equal(1, game.FitCombo);
        Assert.Same(seated, taking.Child);
        Assert.Same(taking, blocks.CurrentBlock);
        Assert.NotNull(blocks.GetBlockRelatively(5));
        // One fit adds one increment to each speed. For example, an initial speed of 2 and an
        // increment of 0.5 must give 2.5, compared to four decimals.
        Assert.Equal(rules.initialFallingSpeed + rules.additionalFallingSpeed, game.FallingSpeed, 4);
        Assert.Equal(rules.initialRotationSpeed + rules.additionalRotationSpeed, game.RotationSpeed, 4);
        Play.Delete(save);
    }

    [Fact]
    public void TapOffFitBumpsBackLowerUntilTheRunIsOver()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        // reduce is the height a failed tap loses. gap is assigned inside the TapWhen predicate,
        // so it holds the distance at the moment of the tap.
        float gap = 0, reduce = host.Scene.Get<DataManager>().gamePlayData.ReduceHeightWhenFailed;

        // The tap fires on the first check where the gap is positive and Fits(host, 16) is false,
        // which leaves the run in Inserting.
        string screen = Play.TapWhen(host, () => (gap = blocks.DistanceBetweenBlocks) > 0 && !Play.Fits(host, 16));
        Assert.Contains("phase Inserting", screen);
        float back = 0;
        // The largest gap over the next 45 frames must equal gap minus reduce to two decimals, and
        // the run must be back in Waiting at score 1. For example, a tap at gap 3.0 with reduce
        // 1.0 peaks at 2.0.
        for (int i = 0; i < 45; i++, Engine.Frame()) back = Mathf.Max(back, blocks.DistanceBetweenBlocks);
        Assert.Contains("phase Waiting | score 1", host.Screen());
        Assert.Equal(gap - reduce, back, 2);

        // GameOver leaves the run in Inserting with the revival ad offer on screen.
        screen = Play.GameOver(host);
        Assert.Contains("phase Inserting", screen);
        Assert.Contains("[watchAdUI]", screen);
        Play.Delete(save);
    }

    [Fact]
    public void RevivalAdGoesOnAndClosingEndsTheRun()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        Play.GameOver(host);
        // Playing the revival ad returns the run to Waiting, with the offer gone and the gap
        // between 2.3 and 3.05.
        host.Execute("click watchAdUI/PlayButton");
        string screen = host.Execute("wait 1");
        Assert.Contains("phase Waiting", screen);
        Assert.DoesNotContain("[watchAdUI]", screen);
        Assert.InRange(host.Scene.Get<BlockHolder>().DistanceBetweenBlocks, 2.3f, 3.05f);

        // A second game over offers the ad again. Closing it goes to Result with score 1, since no
        // tap fitted in this run.
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        screen = host.Execute("wait 2");
        Assert.Contains("phase Result", screen);
        Assert.Contains("[resultUI] CurrentScore: \"1\"", screen);
        Play.Delete(save);
    }

    [Fact]
    public void SaveLifeCountsDownAndItsAdContinuesTheRunOnce()
    {
        string save = Play.NewSave();
        // AfterTutorial brings a run to score 5; the result test below reads the same 5 from it.
        GameHost host = Play.AfterTutorial(save);
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        // Closing the revival offer opens the save-life countdown at 5, which drops by one each
        // second.
        Assert.Contains("[saveLifeUI] Count: \"5\"", host.Execute("wait 2"));
        Assert.Contains("Count: \"4\"", host.Execute("wait 1"));

        // The save-life ad resumes the same run at score 5 instead of ending it.
        host.Execute("click saveLifeUI/WatchAdButton");
        string screen = host.Execute("wait 1");
        Assert.Contains("phase Waiting | score 5", screen);
        Assert.DoesNotContain("[saveLifeUI]", screen);

        // On a second failure the save-life offer does not return: closing the revival ad reaches
        // Result within two seconds, so it is given once per run.
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        Assert.Contains("phase Result", host.Execute("wait 2"));
        Play.Delete(save);
    }

    [Fact]
    public void ResultShowsTheScoreAgainstTheBestAndSavesCoinsAndPlays()
    {
        string save = Play.NewSave();
        GameHost host = Play.AfterTutorial(save);
        // A run of 5 on a new save beats a best of 0. NewRecord shows, the result shows +1 coin,
        // and bestScore 5, coin 1 and playCount 1 are saved.
        string screen = Play.ToResult(host);
        ResultUI result = host.Scene.Get<UI>().resultUI;
        Assert.Contains("CurrentScore: \"5\"", screen);
        Assert.Contains("resultCoinText: \"+1\"", screen);
        Assert.True(result.NewRecord.gameObject.activeSelf);
        PlayerData saved = Play.Saved(save);
        Assert.Equal(5, (int)saved.bestScore);
        Assert.Equal(1, saved.coin);
        Assert.Equal(1, saved.playCount);

        // ToHome builds a new host on the same save. A run that ends at 1 keeps the best at 5,
        // hides NewRecord and raises playCount to 2.
        host = Play.ToHome(save);
        Play.StartGame(host);
        screen = Play.ToResult(host);
        Assert.Contains("BestScore: \"BEST 5\" CurrentScore: \"1\"", screen);
        Assert.False(host.Scene.Get<UI>().resultUI.NewRecord.gameObject.activeSelf);
        Assert.Equal(5, (int)Play.Saved(save).bestScore);
        Assert.Equal(2, Play.Saved(save).playCount);
        Play.Delete(save);
    }

    [Fact]
    public void TapOnTheResultGoesHomeAndTheNextGameStartsClean()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        // One fitted tap raises the score to 2 before the run ends.
        Assert.Contains("score 2", Play.TapOnFit(host));
        Play.ToResult(host);
        host.Execute("click resultUI/tapListener");
        string screen = host.Execute("wait 1.5");
        Assert.Contains("phase Home", screen);
        Assert.Contains("[homeUI]", screen);

        // The next game must start from nothing: score 1, combo and cumulative fit 0, the initial
        // falling speed, no block at index 6, Creature scale 1, and no coin text left over from
        // the result.
        screen = Play.StartGame(host);
        GameController game = host.Scene.Get<GameController>();
        GamePlayData rules = host.Scene.Get<DataManager>().gamePlayData;
        Assert.Contains("score 1", screen);
        Assert.DoesNotContain("resultCoinText", screen);
        Assert.Equal(0, game.FitCombo);
        Assert.Equal(0, (int)game.CumulativeFit);
        Assert.Equal(rules.initialFallingSpeed, game.FallingSpeed);
        Assert.Null(host.Scene.Get<BlockHolder>().GetBlock(6));
        Assert.Equal(1f, Creature.Scale);
        Play.Delete(save);
    }

    [Fact]
    public void ChallengeStageReachedExactlyIsSavedAndBackToTheList()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/challengeButton");
        // Stage 1 shows 3 in brackets. Two fitted taps take the score from 1 to exactly 3, and the
        // run then ends in Result with the success text.
        Assert.Contains("text: \"STAGE 1  (3)\"", host.Execute("wait 0.6"));
        host.Execute("click challengeUI/stage1");
        Play.UntilPhase(host, GamePhase.Waiting);
        // The leaderboard count is read before play because a challenge result must report
        // nothing, unlike a normal result.
        int reported = Leaderboard.Reported.Count;

        Play.TapOnFit(host);
        Play.TapOnFit(host);
        string screen = host.Execute("wait 1");
        Assert.Contains("phase Result | score 3", screen);
        Assert.True(host.Scene.Get<UI>().resultUI.successText.gameObject.activeSelf);
        Assert.True(Play.Saved(save).challengeCompleted[0]);
        Assert.Equal(reported, Leaderboard.Reported.Count);

        host.Execute("click resultUI/tapListener");
        screen = host.Execute("wait 1.5");
        // Back in the list, stage 1 carries a tick and the header counts 1 of 3.
        Assert.Contains("text: \"STAGE 1  (3)  \u2713\"", screen);
        Assert.Contains("text: \"CHALLENGE 1/3\"", screen);
        Play.Delete(save);
    }

    // A failed stage
    [Fact]
    public void ChallengeMissedShowsFailedAndSavesNothing()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/challengeButton");
        host.Execute("wait 0.6");
        host.Execute("click challengeUI/stage2");
        Play.UntilPhase(host, GamePhase.Waiting);
        // Failing stage 2 and closing the revival offer must show failText and leave every
        // challengeCompleted entry false.
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        string screen = host.Execute("wait 2");
        Assert.Contains("phase Result", screen);
        Assert.True(host.Scene.Get<UI>().resultUI.failText.gameObject.activeSelf);
        Assert.DoesNotContain(true, Play.Saved(save).challengeCompleted);
        Play.Delete(save);
    }

    // Every stage done
    [Fact]
    public void LastChallengeStageGrantsTheChallengeThemeOnce()
    {
        string save = Play.NewSave();
        // Stages 1 and 3 are already done, so clearing stage 2 completes the set.
        GameHost host = Play.ToHome(save, p => p.challengeCompleted = new[] { true, false, true });
        host.Execute("click homeUI/challengeButton");
        host.Execute("wait 0.6");
        host.Execute("click challengeUI/stage2");
        Play.UntilPhase(host, GamePhase.Waiting);
        // Four fitted taps take the score from 1 to 5.
        for (int i = 0; i < 4; i++) Play.TapOnFit(host);
        host.Execute("wait 1");
        host.Execute("click resultUI/tapListener");
        string screen = host.Execute("wait 3");
        // Completing the set goes home to the Crown theme instead of the challenge list. It saves
        // challengeRewarded, adds Crown to themes and sets theme index 3.
        Assert.Contains("themeText: \"Crown\"", screen);
        Assert.DoesNotContain("[challengeUI]", screen);
        PlayerData saved = Play.Saved(save);
        Assert.True(saved.challengeRewarded);
        Assert.Contains("Crown", saved.themes);
        Assert.Equal(3, saved.currentThemeIndex);

        // Clearing stage 1 again returns to the challenge list, so the Crown reward is granted
        // only once.
        host.Execute("click homeUI/challengeButton");
        host.Execute("wait 0.6");
        host.Execute("click challengeUI/stage1");
        Play.UntilPhase(host, GamePhase.Waiting);
        for (int i = 0; i < 2; i++) Play.TapOnFit(host);
        host.Execute("wait 1");
        host.Execute("click resultUI/tapListener");
        Assert.Contains("[challengeUI]", host.Execute("wait 3"));
        Play.Delete(save);
    }

    [Fact]
    public void SwipeToACoinThemeAndUnlockIt()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save, p => p.coin = 1000);
        host.Execute("swipe left");
        // Two left swipes reach Forest, which is locked: the screen shows its price of 300 and no
        // play button.
        string screen = host.Execute("swipe left");
        Assert.Contains("themeText: \"Forest\" text: \"UNLOCK 300\"", screen);
        Assert.DoesNotContain("homeUI/playButton", screen);

        host.Execute("click homeUI/unlockButton");
        Assert.Contains("message: \"Unlock this theme for 300 coins?\"", host.Execute("wait 0.4"));
        // Confirming pays 300 of the 1000 coins, leaving 700 on screen and in the save. Forest is
        // added to themes and the play button returns.
        host.Execute("click cancelPopupUI/confirmButton");
        screen = host.Execute("wait 1.5");
        Assert.Contains("coinText: \"700\"", screen);
        Assert.Contains("buttons: homeUI/playButton", screen);
        PlayerData saved = Play.Saved(save);
        Assert.Equal(700, saved.coin);
        Assert.Contains("Forest", saved.themes);
        Play.Delete(save);
    }

    // Too few coins
    [Fact]
    public void UnlockWithTooFewCoinsOnlyBeeps()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save, p => p.coin = 299);
        host.Execute("swipe left");
        host.Execute("swipe left");
        host.Execute("click homeUI/unlockButton");
        string screen = host.Execute("wait 0.4");
        Assert.Equal("Beep", host.Scene.Get<SoundEffector>().LastSound);
        Assert.DoesNotContain("[cancelPopupUI]", screen);
        Assert.Contains("coinText: \"299\"", screen);
        Play.Delete(save);
    }

    [Fact]
    public void WatchAdOnALockedThemePlaysIt()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("swipe left");
        host.Execute("swipe left");
        host.Execute("click homeUI/watchAdButton");
        // The ad button on a locked theme starts an unpaused run in Forest right away.
        string screen = Play.UntilPhase(host, GamePhase.Waiting);
        Assert.Contains("paused no", screen);
        Assert.Contains("[playUI]", screen);
        Assert.Equal("Forest", host.Scene.Get<GameController>().CurrentTheme.ID);
        Play.Delete(save);
    }

    [Fact]
    public void UnderBannerRewardAdPaysCoinsOnConfirm()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        // The reward popup comes first and the coins are saved only on confirm: the saved coin is
        // 0 before the click and 100 after it.
        host.Execute("click underBannerUI/underBannerRewardAds");
        Assert.Contains("message: \"You got 100 coins!\"", host.Execute("wait 0.7"));
        Assert.Equal(0, Play.Saved(save).coin);
        host.Execute("click confirmPopupUI/confirmButton");
        string screen = host.Execute("wait 1");
        Assert.Contains("coins 100", screen);
        Assert.DoesNotContain("[confirmPopupUI]", screen);
        Assert.Equal(100, Play.Saved(save).coin);
        Play.Delete(save);
    }

    [Fact]
    public void SettingsToggleSoundQualityOpenLinksAndResetTheSave()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/settingButton");
        // The sound toggle flips the label from ON to OFF, pauses AudioListener and saves sound as
        // false.
        Assert.Contains("\"Sound<b><color=#ff5d8f> ON\"", host.Execute("wait 0.4"));
        Assert.Contains("\"Sound<b><color=#ff5d8f> OFF\"", host.Execute("click settingUI/soundButton"));
        Assert.True(AudioListener.pause);
        Assert.False(Play.Saved(save).sound);

        DataManager data = host.Scene.Get<DataManager>();
        // Quality is set to Medium directly, so one click on the graphics button must move it to
        // Low both in memory and in the save, and set Screen.height to the low-quality target
        // height.
        data.playerData.quality = GameQuality.Medium;
        host.Execute("click settingUI/graphicsButton");
        Assert.Equal(GameQuality.Low, Play.Saved(save).quality);
        Assert.Equal(GameQuality.Low, data.playerData.quality);
        Assert.Equal(data.lowQualityData.targetHeightResolution, Screen.height);

        host.Execute("click settingUI/facebookLikeButton");
        host.Execute("wait 0.4");
        // The configured link must be among Engine.OpenedURLs after the click.
        Assert.Contains(host.Scene.Get<DataManager>().configurationData.facebookLink, Engine.OpenedURLs);

        // Without paying, no-ads and restore leave ads on: the banner stays and noads is still
        // false.
        host.Execute("click settingUI/noAdsButton");
        host.Execute("click settingUI/restoreButton");
        string screen = host.Execute("wait 0.5");
        Assert.Contains("paused no | blocked no | banner", screen);
        Assert.False(Play.Saved(save).noads);

        host.Execute("click settingUI/closeButton");
        Assert.DoesNotContain("[settingUI]", host.Execute("wait 0.6"));
        host.Execute("click homeUI/settingButton");
        host.Execute("wait 0.4");
        // Reset ends the host, and a new Title on the same save shows the first-run tutorial
        // again.
        host.Execute("click settingUI/resetButton");
        Assert.True(host.Ended);
        Assert.Contains("Stack the blocks", Play.Title(save).Screen());
        Play.Delete(save);
    }

    // A paid no-ads purchase
    [Fact]
    public void PaidNoAdsHidesTheBanner()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/settingButton");
        host.Execute("wait 0.4");
        // ChannelClient.Paying is static, so it is set back to false in finally even if a click
        // throws, leaving later tests on the unpaid path.
        ChannelClient.Paying = true;
        try
        {
            host.Execute("click settingUI/noAdsButton");
            host.Execute("wait 0.5");
        }
        finally
        {
            ChannelClient.Paying = false;
        }
        Assert.DoesNotContain("| banner", host.Screen());
        Assert.True(Play.Saved(save).noads);
        // After the purchase the banner is gone, noads is saved, and the no-ads button is
        // disabled.
        Assert.False(host.Scene.Get<UI>().settingUI.noAdsButton.button.enabled);
        Play.Delete(save);
    }

    [Fact]
    public void LanguageChosenChangesTextsAndIsSaved()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/settingButton");
        host.Execute("wait 0.4");
        host.Execute("click settingUI/languageButton");
        Assert.Contains("[languageUI] Setting: \"Settings\" Language: \"- Language -\"", host.Execute("wait 0.7"));
        // Every language button must be active in the hierarchy when the panel opens.
        Assert.All(host.Scene.Get<UI>().languageUI.buttons, b => Assert.True(b.button.gameObject.activeInHierarchy));

        // Choosing simplified Chinese changes the texts on screen at once and saves both the
        // language and languageChangedByUser.
        string screen = host.Execute("click languageUI/ChineseSimplified");
        Assert.Contains("Language: \"- 语言 -\"", screen);
        Assert.Contains("text: \"开始\"", screen);
        PlayerData saved = Play.Saved(save);
        Assert.Equal(GameLanguage.ChineseSimplified, saved.language);
        Assert.True(saved.languageChangedByUser);

        host.Execute("click languageUI/CloseButton");
        screen = host.Execute("wait 0.9");
        Assert.DoesNotContain("[languageUI]", screen);
        // Settings is still open underneath and now shows its title in the chosen language.
        Assert.Contains("[settingUI] setting: \"设置\"", screen);
        Play.Delete(save);
    }

    [Fact]
    public void BackKeyOnHomeAsksBeforeQuitting()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        // Escape on home only asks first. The host ends only once the popup is confirmed.
        host.Execute("key Escape");
        Assert.Contains("message: \"Do you want to quit?\"", host.Execute("wait 0.4"));
        Assert.False(host.Ended);
        host.Execute("click cancelPopupUI/confirmButton");
        Assert.True(host.Ended);
        Play.Delete(save);
    }

    [Fact]
    public void FocusLossAndCrossPromotionPauseUntilResumed()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        float gap = blocks.DistanceBetweenBlocks;

        // Losing focus pauses the game, sets AudioListener.volume to 0 and freezes the gap for a
        // second. Regaining focus unpauses it and restores volume 1.
        Assert.Contains("paused yes", host.Execute("focus off"));
        Assert.Equal(0f, AudioListener.volume);
        host.Execute("wait 1");
        Assert.Equal(gap, blocks.DistanceBetweenBlocks);
        Assert.Contains("paused no", host.Execute("focus on"));
        Assert.Equal(1f, AudioListener.volume);

        host.Execute("focus off");
        // A tap after focus loss unpauses the game; the phase is Waiting and the score stays 1.
        string screen = host.Execute("tap");
        Assert.Contains("phase Waiting | score 1", screen);
        Assert.Contains("paused no", screen);

        CrossPromotionSDKEvents promotion = host.Scene.Get<CrossPromotionSDKEvents>();
        // The promotion callbacks are invoked directly: the start callback pauses the game and the
        // close callback resumes it.
        promotion.onStartCrosspromotion();
        Assert.Contains("paused yes", host.Execute("wait 0.5"));
        promotion.onCloseCrosspromotion();
        Assert.Contains("paused no", host.Execute("wait 0.5"));
        Play.Delete(save);
    }

    // Share, like and review
    [Fact]
    public void UnderBannerShareLikeAndReviewPayTheirCoins()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        UnderBannerUI banner = host.Scene.Get<UI>().underBannerUI;
        ConfigurationData config = host.Scene.Get<DataManager>().configurationData;
        // NativeShare.Shared is static, so its count is read first and exactly one more share is
        // expected.
        int shared = NativeShare.Shared.Count;

        // The Show methods put each offer on the banner directly, and every reward arrives through
        // a popup that must be confirmed.
        banner.ShowShare();
        Assert.Contains("Text: \"Share and get 50 coins\"", host.Execute("wait 0.5"));
        host.Execute("click underBannerUI/underBannerShare");
        Assert.Contains("message: \"You got 50 coins!\"", host.Execute("wait 1.6"));
        host.Execute("click confirmPopupUI/confirmButton");
        Assert.Equal(shared + 1, NativeShare.Shared.Count);
        Assert.StartsWith("OMG! I scored", NativeShare.Shared.Last());

        banner.ShowLike();
        host.Execute("wait 1");
        host.Execute("click underBannerUI/underBannerLike");
        host.Execute("wait 1.6");
        host.Execute("click confirmPopupUI/confirmButton");
        banner.ShowReview();
        host.Execute("wait 1");
        host.Execute("click underBannerUI/underBannerReview");
        Assert.Contains("message: \"You got 100 coins!\"", host.Execute("wait 1.8"));
        host.Execute("click confirmPopupUI/confirmButton");
        host.Execute("wait 1");

        PlayerData saved = Play.Saved(save);
        // Share pays 50 and review pays 100, so a total of 200 leaves 50 for like. Both one-time
        // flags must be saved, and both links opened.
        Assert.Equal(200, saved.coin);
        Assert.True(saved.likeRewarded && saved.reviewRewarded);
        Assert.Contains(config.facebookLink, Engine.OpenedURLs);
        Assert.Contains(config.reviewPlayStoreLink, Engine.OpenedURLs);
        Play.Delete(save);
    }

    // The character offers
    [Theory]
    [InlineData("underBannerFacebook", "Friends")]
    [InlineData("underBannerInstagram", "Snapshot")]
    public void UnderBannerCharacterAdGrantsItsTheme(string button, string theme)
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        UnderBannerUI banner = host.Scene.Get<UI>().underBannerUI;
        // Each character button must grant its theme and return home with that theme selected and
        // playable.
        if (button == "underBannerFacebook") banner.ShowFacebook(); else banner.ShowInstagram();
        host.Execute("wait 0.5");
        host.Execute("click underBannerUI/" + button);
        string screen = host.Execute("wait 2.5");
        Assert.Contains("themeText: \"" + theme + "\"", screen);
        Assert.Contains("buttons: homeUI/playButton", screen);
        Assert.Contains(theme, Play.Saved(save).themes);
        Play.Delete(save);
    }

    // No ads, and the no-ads sale on the 100th play
    [Fact]
    public void UnderBannerNoAdsOffersBuyOnlyWhenPaid()
    {
        string save = Play.NewSave();
        // playCount starts at 100, so the run ending here shows the no-ads sale on the banner.
        GameHost host = Play.ToHome(save, p => p.playCount = 100);
        Play.StartGame(host);
        string screen = Play.ToResult(host);
        Assert.Contains("buttons: underBannerUI/underBannerNoAdsSale", screen);
        // Unpaid, the sale click leaves the banner on and noads false.
        host.Execute("click underBannerUI/underBannerNoAdsSale");
        Assert.Contains("blocked no | banner", host.Execute("wait 0.5"));
        Assert.False(Play.Saved(save).noads);

        ChannelClient.Paying = true;
        try
        {
            host.Execute("click underBannerUI/underBannerNoAdsSale");
            screen = host.Execute("wait 0.5");
        }
        finally
        {
            ChannelClient.Paying = false;
        }
        // Matching "blocked no" followed by a newline proves nothing comes after it on that line,
        // so the banner is gone.
        Assert.Contains("blocked no\n", screen);
        Assert.True(Play.Saved(save).noads);
        Play.Delete(save);
    }

    [Fact]
    public void NormalResultReportsTheScoreAndOpensTheBoard()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        Play.TapOnFit(host);
        // A normal run with one fit must report exactly one score to the leaderboard, 2, and
        // ScoreButton must open the board once.
        int reported = Leaderboard.Reported.Count, shown = Leaderboard.Shown;
        Play.ToResult(host);
        Assert.Equal(reported + 1, Leaderboard.Reported.Count);
        Assert.Equal(2L, Leaderboard.Reported.Last());

        host.Execute("click resultUI/ScoreButton");
        host.Execute("wait 0.5");
        Assert.Equal(shown + 1, Leaderboard.Shown);
        Play.Delete(save);
    }

    [Fact]
    public void TestKeysGiveCoinsAndResetTheSave()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        // Key C grants 10000 coins through the confirm popup. Key R then ends the host, and a new
        // title on the same save shows 0 coins and the tutorial.
        host.Execute("key C");
        Assert.Contains("message: \"You got 10000 coins!\"", host.Execute("wait 0.4"));
        host.Execute("click confirmPopupUI/confirmButton");
        Assert.Equal(10000, Play.Saved(save).coin);

        host.Execute("wait 1");
        host.Execute("key R");
        Assert.True(host.Ended);
        string screen = Play.Title(save).Screen();
        Assert.Contains("coins 0", screen);
        Assert.Contains("Stack the blocks", screen);
        Play.Delete(save);
    }
}
