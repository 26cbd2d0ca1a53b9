using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Challenge screen: one button per challenge stage, each starting that stage's game data.
/// </summary>
public class ChallengeUI : UIComponent
{
    public const string DO_START_GAME = "DoStartGame";
    public const string ON_CHALLENGE_CLOSE_CLICKED = "OnChallengeCloseClicked";

    // Vertical gap between two stage buttons.
    const float STAGE_SPACING = 220f;

    public HomeUI homeUI;
    public UITextButton stageButton;
    public CloseButton closeButton;

    readonly List<UITextButton> stageButtons = new List<UITextButton>();

    public override void Start()
    {
        base.Start();

        // The template is stage 1; the other stages are copies of it, each one lower. All copies
        // are made before any listener is added.
        stageButton.gameObject.name = "stage1";
        stageButtons.Add(stageButton);
        for (int i = 1; i < dataManager.challengeDatas.Length; i++)
        {
            UITextButton copy = Instantiate(stageButton, stageButton.transform.parent);
            copy.gameObject.name = "stage" + (i + 1);
            copy.transform.localPosition = stageButton.transform.localPosition + new Vector3(0, -STAGE_SPACING * i, 0);
            stageButtons.Add(copy);
        }

        for (int i = 0; i < stageButtons.Count; i++)
        {
            GamePlayData challengeData = dataManager.challengeDatas[i];
            stageButtons[i].button.onClick.AddListener(() =>
            {
                // Read by OnInsertFailed, cleared again by DoShowResult.
                ADSManager._instance._isChallenge = true;
                DispatchEvent(new GamePlayEvent(DO_START_GAME, challengeData));
            });
        }

        closeButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_CHALLENGE_CLOSE_CLICKED));
        });

        ResetText();
    }

    /// <summary>
    /// Each button reads "Stage N", the score to reach, and a check mark once completed.
    /// </summary>
    public override void ResetText()
    {
        bool[] completed = dataManager.playerData.challengeCompleted;
        for (int i = 0; i < stageButtons.Count; i++)
        {
            bool done = i < completed.Length && completed[i];
            stageButtons[i].text.text = dataManager.gameTextData.Stage.Text + " " + (i + 1)
                + "  (" + dataManager.challengeDatas[i].challengeScore + ")" + (done ? "  \u2713" : "");
        }
    }

    /// <summary>
    /// The home carousel stops reading swipes while this screen is over it.
    /// </summary>
    public void Show()
    {
        ResetText();
        homeUI.updateEnabled = false;
        DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
    }

    public void Hide()
    {
        DoAlpha(0, 0.3f).SetEase(Ease.OutSine);
    }
}
