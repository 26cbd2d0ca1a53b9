/*
 * Starts a game from the title screen as a coroutine. It blocks input and plays the press
 * animation, then after 0.3 s plays the fit sound and first melody with a camera fade. After
 * another 0.5 s it hides the title and dispatches DoStartHome, or DoStartTutorial if the tutorial
 * was never played.
 */
using System.Collections;
using eDriven.Core.Events;
using UnityEngine;
using DraronexFramework.MVC;
using DG.Tweening;
using DraronexFramework.Utils;

public class OnTitleClicked : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public SnapFitCamera snapFitCamera;
    public DataManager dataManager;
    public UI ui;
    public SoundEffector soundEffector;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        DelayedCaller.KillEvery();
        ui.Block();

        ui.titleUI.PlayPressAnimation();

        yield return new WaitForSeconds(0.3f);

        soundEffector.PlaySound("Fit");
        soundEffector.PlayMelody(1);

        // From() makes the intensity jump to 0.5 and then ease back to its current value over 0.3
        // s.
        DOTween.To(() => snapFitCamera.cameraFader.intensity, (x) => snapFitCamera.cameraFader.intensity = x, 0.5f, 0.3f).From().SetEase(Ease.InSine);

        yield return new WaitForSeconds(0.5f);

        ui.titleUI.Hide();

        if (dataManager.playerData.tutorialPlayed)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoStartHome"));
        }
        else
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoStartTutorial"));
        }

    }
}
