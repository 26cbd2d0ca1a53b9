/*
 * Ends a round and puts the game into its result state. Execute starts a coroutine that logs
 * analytics, blocks input, hides the play UI, and waits 0.2 s. It then shows the result screen for
 * the current play mode, updates the best score and player totals, saves, and animates the block
 * stack and camera. After another 0.3 s it may show an ad prompt, depending on a rolling ad
 * counter. All public manager fields must be assigned before Execute runs.
 */
using System;
using System.Collections;
using DG.Tweening;
using GameAnalyticsSDK;
using DraronexFramework.Utils;
using DraronexFramework.MVC;
using UnityEngine;
using GarleTraSDK.Channel;

public class DoShowResult : Command
{
    public GameController gameController = null;
    public DataManager dataManager = null;
    public ADSManager adsManager = null;
    public SocialManager socialManager = null;
    public UI ui = null;
    public BlockHolder blockHolder = null;
    public SoundEffector soundEffector = null;
    public SnapFitCamera snapFitCamera = null;
    public BackGround background = null;
    public BGMPlayer bgmPlayer = null;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // A coroutine is used so the sequence can pause between steps with WaitForSeconds.
        StartCoroutine(ExecuteCoroutine());
    }

    IEnumerator ExecuteCoroutine()
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", gameController.EarnedCoin, "Game", "Coin");
        GameAnalytics.NewDesignEvent("PlayTime", gameController.PlayedTime);

        DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Result;
        ui.Block();
        ui.playUI.Hide();
        ui.saveLifeUI.Hide();

        yield return new WaitForSeconds(0.2f);

        bgmPlayer.Fade(0f, 0f);

        // Every Creature in the scene is collected once, so each branch below can give them all
        // the same ending or sad reaction.
        Creature[] creatures = UnityEngine.Object.FindObjectsOfType<Creature>();

        switch (dataManager.gamePlayData.gamePlayMode)
        {
            case GamePlayData.GamePlayMode.Normal:

                // Rounds the score up to a multiple of ten for a bucketed event. For example, 37
                // becomes 37/10f = 3.7, ceiling 4, times 10, giving "ScoreGroup:40"; a score of 40
                // stays 40.
                GameAnalytics.NewDesignEvent("ScoreGroup:" + (Math.Ceiling(gameController.CurrentScore / 10f) * 10));
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
                // The best score passed here is the stored value from before this round, because
                // it is only updated further down.
                ui.resultUI.ShowNormalSucceed(dataManager.playerData.bestScore, gameController.CurrentScore);
                ui.coinUI.ShowResultCoin(gameController.EarnedCoin);
                socialManager.ReportBestscore(gameController.CurrentScore);
                foreach (Creature creature in creatures)
                    creature.MakeEnding();
                soundEffector.PlaySound("ShowResult");
                soundEffector.PlaySound("Cheers");

                break;

            case GamePlayData.GamePlayMode.Challenge:

                // A challenge is won only on an exact match with the target score; any other
                // score, higher or lower, takes the fail branch.
                if (gameController.CurrentScore == dataManager.gamePlayData.challengeScore)
                {
                    GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
                    ui.resultUI.ShowChallengeSucceed(gameController.CurrentScore);
                    foreach (Creature creature in creatures)
                        creature.MakeEnding();
                    soundEffector.PlaySound("ShowResult");
                    soundEffector.PlaySound("Cheers");
                    // Completion is recorded by mode index, so the array needs an entry for every
                    // challenge index.
                    dataManager.playerData.challengeCompleted[dataManager.gamePlayData.gamePlayModeIndex] = true;
                }
                else
                {
                    GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
                    ui.resultUI.ShowChallengeFailed(gameController.CurrentScore);
                    foreach (Creature creature in creatures)
                        creature.MakeSad();
                    soundEffector.PlaySound("Disappoint");
                }
                break;
        }

        // The stored best changes only when it is strictly beaten; a tie leaves it as it is.
        if (dataManager.playerData.bestScore < gameController.CurrentScore)
        {
            dataManager.playerData.bestScore = gameController.CurrentScore;

            ui.underBannerUI.ShowRewardAds();
        }
        else
        {
            ui.underBannerUI.ShowRewardAds();
        }

        // The sale offer appears only when playCount is exactly 100 before this round's increment
        // below, and only for players without no-ads.
        if (dataManager.playerData.playCount == 100 && dataManager.playerData.noads == false)
        {
            ui.underBannerUI.ShowNoAdsSale();
        }


        // Shrinks the background to 80% of its current scale over 0.5 s.
        DOTween.To(() => background.Scale, (x) => background.Scale = x, background.Scale * 0.8f, 0.5f).SetEase(Ease.InOutSine);

        blockHolder.CurrentBlock.Color = Color.grey;
        blockHolder.CurrentBlock.RotationRatio = 1f;
        blockHolder.CurrentBlock.Rotation = 10f;
        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;

        // The block at relative offset 0 settles to local y 0. Offsets 1 to 4 drop by 25, 30, 35
        // and 40 units from where they are, each starting 0.1 s after the one before.
        blockHolder.GetBlockRelatively(0).transform.DOLocalMoveY(0f, 0.3f).SetEase(Ease.InOutSine);
        blockHolder.GetBlockRelatively(1).transform.DOLocalMoveY(-25f, 0.5f).SetEase(Ease.InSine).SetRelative();
        blockHolder.GetBlockRelatively(2).transform.DOLocalMoveY(-30f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.1f);
        blockHolder.GetBlockRelatively(3).transform.DOLocalMoveY(-35f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.2f);
        blockHolder.GetBlockRelatively(4).transform.DOLocalMoveY(-40f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.3f);
        snapFitCamera.MoveToResult();


        // The current block bobs 0.3 units up and back forever (loops -1 with Yoyo), starting
        // after 0.3 s.
        blockHolder.CurrentBlock.transform.DOLocalMoveY(0.3f, 0.4f).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.3f);

        Block block = blockHolder.CurrentBlock.Child;
        // Each child down the chain gets a value 0.05 larger than the previous one: the first
        // child gets 0, the second 0.05, the third 0.1. The loop stops at the first null child.
        float multi = 0f;

        while (block != null)
        {
            block.YoyoMovement(0.15f, 0.4f, multi);
            block = block.Child;
            multi += 0.05f;
        }

        // Totals are updated and saved before the ad logic, so the adsCount checks below already
        // include this round.
        dataManager.playerData.coin += gameController.EarnedCoin;
        dataManager.playerData.playCount++;
        dataManager.playerData.adsCount++;
        dataManager.playerData.squarePromoAdsCount++;
        dataManager.playerData.playedTime += gameController.PlayedTime.ToInt();

        dataManager.SaveData();

        ui.resultUI.HideFreeGift();
        GarleTraSDK.Channel.Utils.Log("次数:" + dataManager.playerData.playCount);
        ADSManager._instance._isChallenge = false;

        // The free gift is hidden first, then shown again on every fifth play (playCount 5, 10, 15
        // after the increment above).
        if (dataManager.playerData.playCount % 5 == 0)
        {
            ui.resultUI.ShowFreeGift();
        }

        yield return new WaitForSeconds(0.3f);

        // When offline, every ad step below is skipped, but adsCount still advances and resets.
        if (gameController.IsInternetAvailable == true)
        {
            // adsCount runs in a cycle of 1, 2, 3. The first round of a cycle fetches the square
            // banner, the second offers a reward-coin prompt, and the third forces an
            // interstitial.
            if (dataManager.playerData.adsCount == 1 && dataManager.playerData.noads == false)
            {
                adsManager.FetchSquareBanner();
            }

            if (dataManager.playerData.adsCount == 2)
            {
                ui.popupDimming.Show();
                // Closing the watch prompt removes the dimming shown just before it.
                ui.watchAdUI.OnCloseClicked = () =>
                {
                    ui.popupDimming.Hide();
                };

                ui.watchAdUI.Show(dataManager.configurationData.rewardAdCoin);
            }


            if (dataManager.playerData.adsCount == 3)
            {
                if (dataManager.playerData.noads == false)
                {
                    // The game stays paused while the interstitial runs; the success callback
                    // shows the banner again and resumes play.
                    GameController.Instance.Pause();

                    GameAnalytics.NewDesignEvent("Ads:ForceAds");

                    adsManager.OnAdsSucceed = () =>
                    {
                        adsManager.ShowBanner();
                        GameController.Instance.Resume();
                    };

                    adsManager.OnAdsSucceed = () =>
                    {
                        adsManager.ShowBanner();
                        GameController.Instance.Resume();
                    };

                    adsManager.HideBanner();
                    adsManager.ShowInterstitial();
                }
            }
        }

        // Reset happens even for no-ads players and offline rounds, keeping the cycle length the
        // same for everyone.
        if (dataManager.playerData.adsCount >= 3)
        {
            dataManager.playerData.adsCount = 0;
        }
        // Input is unblocked only after the whole sequence, including both waits.
        ui.DisBlock();
    }
}
