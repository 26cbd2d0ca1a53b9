using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

// The steps a player takes, shared by the tests: saves, launching, reaching home, starting, timed taps.
static class Play
{
    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "fit-test-" + Guid.NewGuid().ToString("N"));
    }

    public static void Delete(string save)
    {
        try { Directory.Delete(save, true); } catch (IOException) { }
    }

    // The player data as it is saved on disk.
    public static PlayerData Saved(string save)
    {
        JObject prefs = JObject.Parse(File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")));
        return JsonUtility.FromJson<PlayerData>((string)prefs["strings"]["PlayerData"]);
    }

    // Launches on the save and waits for the title.
    public static GameHost Launch(string save)
    {
        GameHost host = new GameHost(save);
        host.Execute("wait 6");
        return host;
    }

    // Makes the save past the tutorial (and whatever edit changes) through the game's own save.
    public static void Prepare(string save, Action<PlayerData> edit, bool tutorialPlayed = true)
    {
        DataManager data = Launch(save).Scene.Get<DataManager>();
        data.playerData.tutorialPlayed = tutorialPlayed;
        edit?.Invoke(data.playerData);
        data.SaveData();
    }

    // Launches a prepared save and taps the title: home, or the tutorial on a fresh save.
    public static GameHost ToHome(string save, Action<PlayerData> edit = null)
    {
        Prepare(save, edit);
        return Title(save);
    }

    public static GameHost Title(string save)
    {
        GameHost host = Launch(save);
        host.Execute("click titleUI/tapListener");
        host.Execute("wait 1.5");
        return host;
    }

    // From home: the play button, then the start until blocks wait for taps.
    public static string StartGame(GameHost host)
    {
        host.Execute("click homeUI/playButton");
        return UntilPhase(host, GamePhase.Waiting);
    }

    // A fresh save through the tutorial (it ends at score 4) and one more fit: a normal run at score 5.
    public static GameHost AfterTutorial(string save)
    {
        GameHost host = Title(save);
        for (int i = 0; i < 4; i++) TapOnFit(host);
        UntilPhase(host, GamePhase.Waiting);
        return host;
    }

    public static bool Fits(GameHost host, float threshold)
    {
        BlockHolder blocks = host.Scene.Get<BlockHolder>();
        return blocks.NextBlock.CheckFitting(blocks.CurrentBlock, threshold, 0);
    }

    static float Threshold(GameHost host)
    {
        return host.Scene.Get<DataManager>().gamePlayData.fitThreshold;
    }

    // Waits for the blocks to line up well inside the threshold, taps, and lets the fit run.
    public static string TapOnFit(GameHost host)
    {
        TapWhen(host, () => Fits(host, Threshold(host) / 2));
        return Settle(host);
    }

    // Waits until the blocks are well apart, then taps.
    public static string TapOffFit(GameHost host)
    {
        return TapWhen(host, () => !Fits(host, Threshold(host) * 2));
    }

    // Taps on the first waiting frame where ready holds.
    public static string TapWhen(GameHost host, Func<bool> ready)
    {
        GameController game = host.Scene.Get<GameController>();
        Until(host, () => game.CurrentPhase == GamePhase.Waiting && !game.IsPaused && ready());
        return host.Execute("tap");
    }

    // Runs frames until done holds (at most 20 s of frames).
    public static void Until(GameHost host, Func<bool> done)
    {
        for (int i = 0; i < 1200; i++)
        {
            if (done()) return;
            Engine.Frame();
        }
        throw new InvalidOperationException("waited in vain:\n" + host.Screen());
    }

    // Taps off a fit until the run is over and the revival offer shows.
    public static string GameOver(GameHost host)
    {
        UI ui = host.Scene.Get<UI>();
        GameController game = host.Scene.Get<GameController>();
        for (int i = 0; i < 1800 && ui.watchAdUI.Alpha <= 0; i++)
        {
            if (game.CurrentPhase == GamePhase.Waiting && !Fits(host, Threshold(host) * 2)) host.Execute("tap");
            else Engine.Frame();
        }
        return host.Execute("wait 0.6");
    }

    // Game over, revival closed, save life (if offered) skipped: the result.
    public static string ToResult(GameHost host)
    {
        GameOver(host);
        host.Execute("click watchAdUI/CloseButton");
        host.Execute("wait 2");
        if (host.Scene.Get<GameController>().CurrentPhase == GamePhase.SaveLife) host.Execute("click saveLifeUI/skipButton");
        return host.Execute("wait 1");
    }

    // Runs frames while blocks are being seated or moved.
    public static string Settle(GameHost host)
    {
        GameController game = host.Scene.Get<GameController>();
        Until(host, () => game.CurrentPhase != GamePhase.Inserting && game.CurrentPhase != GamePhase.Moving);
        return host.Execute("wait 0.1");
    }

    // Runs frames until the phase is reached, then shows the screen.
    public static string UntilPhase(GameHost host, GamePhase phase)
    {
        GameController game = host.Scene.Get<GameController>();
        Until(host, () => game.CurrentPhase == phase);
        return host.Execute("wait 0.02");
    }
}
