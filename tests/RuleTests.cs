/*
 * Drives the running game through the host and the Play helpers to pin down its rules: block
 * fitting, misses, speed limits, combo and coin rewards, block-set cycling, saved data, back-key
 * layering, save-life and result-turn offers, and returned coins. Each test makes its own save
 * with Play.NewSave and advances it to a chosen point such as title, home, in game or after the
 * tutorial. It then asserts on scene objects or on the host's screen text and deletes the save at
 * the end. The waits let UI transitions finish before the screen is read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the features rest on, on the objects of the running game.
public class RuleTests
{
    /// <summary>
    /// The first six blocks must cover the symmetry steps 90, 120 and 180 between them. Fitting is
    /// checked modulo each block's own step: turns of -2 and 5 steps count the same as 0.
    /// </summary>
    [Fact]
    public void BlocksFitOnTheirSymmetryAndTurnToTheNearestFit()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        BlockHolder holder = host.Scene.Get<BlockHolder>();
        Block[] blocks = Enumerable.Range(0, 6).Select(holder.GetBlock).ToArray();
        Assert.Equal(new[] { 90f, 120f, 180f }, blocks.Select(b => b.fittingAngle).Distinct().OrderBy(a => a));

        foreach (Block block in blocks)
        {
            // The partner is always a different block, so a block is never compared with itself.
            Block other = block == blocks[0] ? blocks[1] : blocks[0];
            float a = block.fittingAngle;
            // Both rotations are built on the same base of 17, so only the offset relative to the
            // block matters.
            block.Rotation = 17f;
            foreach (int turns in new[] { 0, 1, -2, 5 })
            {
                foreach (float off in new[] { 0f, 7.9f, -7.9f, 8.1f, -8.1f, 30f, -30f, a / 2 - 1 })
                {
                    other.Rotation = 17f + turns * a + off;
                    // With tolerance 8 and no extra offset, 7.9 fits and 8.1 does not, for every
                    // whole number of turns.
                    Assert.Equal(Mathf.Abs(off) <= 8f, block.CheckFitting(other, 8f, 0f));
                    // The nearest fit is always the turn that undoes the offset, even at a/2 - 1,
                    // just under half a step, where the backward fit is still the nearer one.
                    Assert.Equal(-off, block.GetNearestFittingAngle(other).y, 2);
                    // With an extra offset of -20, an offset counts as fitting only when it lies
                    // within 8 of 20.
                    Assert.Equal(Mathf.Abs(off - 20f) <= 8f, block.CheckFitting(other, 8f, -20f));
                }
            }
        }
        Play.Delete(save);
    }

    /// <summary>
    /// A miss while the gap is just above ReduceHeightWhenFailed returns the phase to Waiting with
    /// the watch-ad layer still invisible, and that layer shows only about 1.5 seconds later. A
    /// miss within that height shows it at once.
    /// </summary>
    [Fact]
    public void MissWithinTheFailHeightOrFallingPastEndsTheRun()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        UI ui = host.Scene.Get<UI>();
        float reduce = host.Scene.Get<DataManager>().gamePlayData.ReduceHeightWhenFailed;

        // Tap only when the gap is 0.1 to 0.4 above the fail height and Play.Fits with 16 rejects
        // the pair, so the tap is a sure miss.
        Play.TapWhen(host, () => Gap(blocks, reduce + 0.1f, reduce + 0.4f) && !Play.Fits(host, 16));
        Assert.Contains("phase Waiting", Play.UntilPhase(host, GamePhase.Waiting));
        Assert.Equal(0f, ui.watchAdUI.Alpha);
        Assert.Contains("[watchAdUI]", host.Execute("wait 1.5"));
        host.Execute("click watchAdUI/CloseButton");
        host.Execute("wait 2");
        // Closing the ad and tapping the result screen brings the game back to where
        // Play.StartGame can begin a second run.
        host.Execute("click resultUI/tapListener");
        host.Execute("wait 1.5");

        Play.StartGame(host);
        // This time the gap is 0.1 to 0.5 below the fail height.
        Play.TapWhen(host, () => Gap(blocks, reduce - 0.5f, reduce - 0.1f) && !Play.Fits(host, 16));
        Assert.True(ui.watchAdUI.Alpha > 0f);
        Play.Delete(save);
    }

    /// <summary>
    /// Open interval on DistanceBetweenBlocks: a gap exactly equal to from or to does not count.
    /// </summary>
    static bool Gap(BlockHolder blocks, float from, float to)
    {
        return blocks.DistanceBetweenBlocks > from && blocks.DistanceBetweenBlocks < to;
    }

    /// <summary>
    /// Direct assignments above the maximums clamp. ChangeSpeed compounds by 1.1 per step from the
    /// initial speeds, not from the current ones.
    /// </summary>
    [Fact]
    public void SpeedsClampAtTheirMaximumsAndChangeSpeedCompounds()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        Play.StartGame(host);
        GameController game = host.Scene.Get<GameController>();
        GamePlayData rules = host.Scene.Get<DataManager>().gamePlayData;

        game.FallingSpeed = 100f;
        game.RotationSpeed = 1000f;
        Assert.Equal(rules.maximumFallingSpeed, game.FallingSpeed);
        Assert.Equal(rules.maximumRotationSpeed, game.RotationSpeed);

        game.NextTurnAdditionalFallingSpeed = 0.1f;
        game.ChangeSpeed(2);
        // NextTurnAdditionalFallingSpeed is added once after compounding and is not itself
        // compounded: an initial 2 gives 2 * 1.21 + 0.1 = 2.52.
        Assert.Equal(rules.initialFallingSpeed * 1.1f * 1.1f + 0.1f, game.FallingSpeed, 4);
        Assert.Equal(rules.initialRotationSpeed * 1.1f * 1.1f, game.RotationSpeed, 3);
        // Thirty steps multiply by about 17.4, which the test expects to overshoot both maximums
        // and clamp.
        game.ChangeSpeed(30);
        Assert.Equal(rules.maximumFallingSpeed, game.FallingSpeed);
        Assert.Equal(rules.maximumRotationSpeed, game.RotationSpeed);

        // Combo can only raise the calculated speed, and even 0.1 below the maximum, combo 10 must
        // not push it past the cap.
        game.FallingSpeed = rules.maximumFallingSpeed - 0.1f;
        game.FitCombo = 10;
        Assert.Equal(rules.maximumFallingSpeed, game.CalculatedFallingSpeed);
        Play.Delete(save);
    }

    /// <summary>
    /// After one fit, the combo must fall back to 0 once the block has turned about
    /// comboResetRotation degrees without another fit.
    /// </summary>
    [Fact]
    public void ComboDropsAfterTurningComboResetRotationWithoutAFit()
    {
        string save = Play.NewSave();
        GameHost host = Play.Title(save);
        GameController game = host.Scene.Get<GameController>();
        Play.UntilPhase(host, GamePhase.Waiting);
        Play.TapOnFit(host);
        Assert.Equal(1, game.FitCombo);

        float turned = 0;
        // The cap of 3000 frames ends the loop if the combo never resets, and the next assertions
        // then fail.
        for (int i = 0; i < 3000 && game.FitCombo > 0; i++)
        {
            Engine.Frame();
            // Only rotation during Waiting is counted, using the same RotationSpeed times
            // deltaTime the game turns by.
            if (game.CurrentPhase == GamePhase.Waiting) turned += Time.deltaTime * game.RotationSpeed;
        }
        float limit = host.Scene.Get<DataManager>().gamePlayData.comboResetRotation;
        Assert.Equal(0, game.FitCombo);
        // The window allows the reset up to 20 degrees early and 5 degrees late.
        Assert.InRange(turned, limit - 20f, limit + 5f);
        Play.Delete(save);
    }

    /// <summary>
    /// After the tutorial the coin text reads 1. Four more fits take the combo to 8 and the coins
    /// from 1 to 6 with no multiple of five crossed, so that jump is the combo-8 bonus.
    /// </summary>
    [Fact]
    public void CoinsComeEveryFivePointsAndBonusesAtCombosEightAndFifteen()
    {
        string save = Play.NewSave();
        GameHost host = Play.AfterTutorial(save);
        GameController game = host.Scene.Get<GameController>();
        Assert.Contains("coinText: \"1\"", host.Screen());

        // The loop variable only names the score expected after each tap.
        for (int score = 6; score <= 9; score++) Play.TapOnFit(host);
        Assert.Equal(8, game.FitCombo);
        Assert.Contains("score 9", host.Screen());
        Assert.Contains("coinText: \"6\"", host.Screen());

        // Set the combo just below 15 so one fit hits score 10 and combo 15 together, and both
        // must pay: from 6 to 12 coins.
        game.FitCombo = 14;
        string screen = Play.TapOnFit(host);
        Assert.Contains("score 10", screen);
        Assert.Contains("coinText: \"12\"", screen);
        Assert.Equal(12, (int)game.EarnedCoin);
        Play.Delete(save);
    }

    /// <summary>
    /// One MoveNextBlockSetData makes set 0 current. NextBlockSetData is always the set after the
    /// current one, wrapping at the end.
    /// </summary>
    [Fact]
    public void BlockSetsWrapWithIndexFromOneAndChallengeThemeIsFound()
    {
        string save = Play.NewSave();
        DataManager data = Play.Launch(save).Scene.Get<DataManager>();
        BlockSetData[] sets = data.blockSetDatas;
        // The length of set 0 is used for every set, so all sets are expected to hold the same
        // number of blocks.
        int n = sets[0].blockSetPrefabs.Length;
        data.MoveNextBlockSetData();

        for (int set = 0; set < sets.Length; set++)
        {
            Assert.Equal(set, data.currentBlockSetIndex);
            Assert.Same(sets[(set + 1) % sets.Length], data.NextBlockSetData);
            // Drawing a set's last block moves on to the next set with currentBlockIndex already
            // at 1, so later sets are checked from element 1.
            for (int i = set == 0 ? 0 : 1; i < n; i++)
            {
                Assert.Equal(sets[set].blockSetPrefabs[i].fittingAngle, data.GetBlock().fittingAngle);
            }
            Assert.Equal(1, data.currentBlockIndex);
        }
        // After every set has been drawn, the index wraps back to 0.
        Assert.Equal(0, data.currentBlockSetIndex);

        Assert.Equal("Crown", data.themeDatas[data.ChallengeThemeIndex].ID);
        // Once that theme's purchase type is Coin the index becomes 0, so the lookup depends on
        // purchaseType and not on the ID.
        data.themeDatas[data.ChallengeThemeIndex].purchaseType = PurchaseType.Coin;
        Assert.Equal(0, data.ChallengeThemeIndex);
        Play.Delete(save);
    }

    /// <summary>
    /// Best score, coins, completed challenges and owned themes persist across a relaunch. adsCount
    /// resets to 0 and an out-of-range theme index of 99 falls back to 0.
    /// </summary>
    [Fact]
    public void PlayerDataSurvivesARelaunch()
    {
        string save = Play.NewSave();
        string first = null;
        Play.Prepare(save, p =>
        {
            p.bestScore = 42;
            p.coin = 123;
            p.adsCount = 2;
            p.currentThemeIndex = 99;
            p.challengeCompleted[1] = true;
            // Owning "Forest" must unlock themeDatas[2] and leave themeDatas[3] locked.
            p.themes.Add("Forest");
            first = p.firstPlayDate;
        });

        GameHost host = Play.Launch(save);
        DataManager data = host.Scene.Get<DataManager>();
        PlayerData player = data.playerData;
        Assert.Equal(42, (int)player.bestScore);
        Assert.Equal(123, player.coin);
        Assert.Equal(0, player.adsCount);
        Assert.Equal(0, player.currentThemeIndex);
        Assert.Equal(new[] { false, true, false }, player.challengeCompleted);
        Assert.True(data.themeDatas[2].isAvailable);
        Assert.False(data.themeDatas[3].isAvailable);
        Assert.Equal(first, player.firstPlayDate);
        Assert.True(player.lastPlayDate.ToDateTime() >= first.ToDateTime());
        Assert.Contains("best 42 | coins 123", host.Screen());
        Play.Delete(save);
    }

    /// <summary>
    /// Escape closes only the topmost layer: settings over challenges, and language over settings.
    /// On home it raises a quit prompt that a second Escape dismisses without ending the host.
    /// </summary>
    [Fact]
    public void BackKeyClosesTheTopLayerFirst()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("key Escape");
        host.Execute("wait 0.4");
        host.Execute("key C");
        host.Execute("wait 0.4");
        host.Execute("key Escape");
        string screen = host.Execute("wait 0.4");
        Assert.Contains("coins 10000", screen);
        Assert.Contains("message: \"Do you want to quit?\"", screen);
        host.Execute("key Escape");
        Assert.DoesNotContain("[cancelPopupUI]", host.Execute("wait 0.4"));
        Assert.False(host.Ended);

        host.Execute("click homeUI/challengeButton");
        host.Execute("wait 0.6");
        host.Execute("click homeUI/settingButton");
        host.Execute("wait 0.4");
        host.Execute("key Escape");
        screen = host.Execute("wait 0.6");
        Assert.DoesNotContain("[settingUI]", screen);
        Assert.Contains("[challengeUI]", screen);
        host.Execute("key Escape");
        Assert.DoesNotContain("[challengeUI]", host.Execute("wait 0.6"));

        host.Execute("click homeUI/settingButton");
        host.Execute("wait 0.4");
        host.Execute("click settingUI/languageButton");
        host.Execute("wait 0.7");
        host.Execute("key Escape");
        screen = host.Execute("wait 0.9");
        Assert.DoesNotContain("[languageUI]", screen);
        Assert.Contains("[settingUI]", screen);
        host.Execute("key Escape");
        Assert.DoesNotContain("[settingUI]", host.Execute("wait 0.6"));

        host.Execute("focus off");
        // Escape while focus is off pauses the game, and the quit prompt appears once focus
        // returns.
        Assert.Contains("paused yes", host.Execute("key Escape"));
        Assert.Contains("[cancelPopupUI]", host.Execute("focus on"));
        host.Execute("wait 0.4");
        host.Execute("key Escape");
        host.Execute("wait 0.4");

        Play.StartGame(host);
        // In game, Escape toggles the pause layer and the paused flag together.
        screen = host.Execute("key Escape");
        Assert.Contains("paused yes", screen);
        Assert.Contains("[pauseUI]", screen);
        screen = host.Execute("key Escape");
        Assert.Contains("paused no", screen);
        Assert.DoesNotContain("[pauseUI]", screen);
        Play.Delete(save);
    }

    /// <summary>
    /// The run ends at the same score in both cases. The save-life offer appears with best 10 but
    /// not with best 11, so the score must reach half the best.
    /// </summary>
    [Theory]
    [InlineData(10, true)]
    [InlineData(11, false)]
    public void SaveLifeNeedsHalfTheBestScore(int best, bool offered)
    {
        string save = Play.NewSave();
        Play.Prepare(save, p => p.bestScore = best, false);
        GameHost host = Play.AfterTutorial(save);
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        string screen = host.Execute("wait 2");
        Assert.Equal(offered, screen.Contains("[saveLifeUI]"));
        // Either way the game must reach Result within six more seconds.
        Assert.Contains("phase Result", host.Execute("wait 6"));
        Play.Delete(save);
    }

    /// <summary>
    /// Even after four fits, a challenge run goes straight to Result at score 5 with no save-life
    /// offer.
    /// </summary>
    [Fact]
    public void SaveLifeIsNotOfferedInChallenges()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        host.Execute("click homeUI/challengeButton");
        host.Execute("wait 0.6");
        host.Execute("click challengeUI/stage3");
        Play.UntilPhase(host, GamePhase.Waiting);
        for (int i = 0; i < 4; i++) Play.TapOnFit(host);
        Play.GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        string screen = host.Execute("wait 2");
        Assert.Contains("phase Result | score 5", screen);
        Assert.DoesNotContain("[saveLifeUI]", screen);
        Play.Delete(save);
    }

    /// <summary>
    /// Starting from playCount 3, the second play is the fifth and must offer the free gift with
    /// the 100-coin video. The third must pause for an ad unless noads is set.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ResultTurnsGiveAGiftEveryFifthPlayAndAdsInTheirTurn(bool noads)
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save, p => { p.playCount = 3; p.noads = noads; });
        GameController game = host.Scene.Get<GameController>();
        UI ui = host.Scene.Get<UI>();
        for (int play = 1; play <= 3; play++)
        {
            Play.StartGame(host);
            string screen = Play.ToResult(host);
            Assert.Equal(play == 2, ui.resultUI.FreeGiftButton.gameObject.activeSelf);
            Assert.Equal(play == 2, screen.Contains("[watchAdUI] WatchAd: \"Watch a video\" CoinAmount: \"100\""));
            Assert.Equal(play == 3 && !noads, game.IsPaused);
            // adsCount counts every result, noads or not, and wraps after three: 1, 2, 0.
            Assert.Equal(play % 3, host.Scene.Get<DataManager>().playerData.adsCount);
            host.Execute("click resultUI/tapListener");
            host.Execute("wait 1.5");
        }
        // Three plays on top of the prepared 3 give 6.
        Assert.Equal(6, Play.Saved(save).playCount);
        Play.Delete(save);
    }

    [Fact]
    public void ReturnCoinsArePaidOnConfirm()
    {
        string save = Play.NewSave();
        GameHost host = Play.ToHome(save);
        // A returned-coin event of 30 must open a confirm popup, and the coins are saved only
        // after it is confirmed.
        host.Scene.Get<GameController>().DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_RETURN_COIN_RECEIVED, 30));
        Assert.Contains("message: \"You got 30 coins!\"", host.Execute("wait 0.6"));
        host.Execute("click confirmPopupUI/confirmButton");
        host.Execute("wait 1");
        // Exactly 30 are saved, so a fresh save starts with no coins and the reward is paid once.
        Assert.Equal(30, Play.Saved(save).coin);
        Play.Delete(save);
    }
}
