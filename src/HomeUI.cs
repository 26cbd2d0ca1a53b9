using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Home screen: a carousel of themes, one block each. A swipe moves it; the buttons start, unlock
/// or open the other screens.
/// </summary>
public class HomeUI : UIComponent
{
    public const string DO_START_GAME = "DoStartGame";
    public const string ON_HOME_UNLOCK_CLICKED = "OnHomeUnlockClicked";
    public const string ON_HOME_WATCHAD_CLICKED = "OnHomeWatchadClicked";
    public const string ON_HOME_SETTING_CLICKED = "OnHomeSettingClicked";
    public const string ON_HOME_CHALLENGE_CLICKED = "OnHomeChallengeClicked";

    // A swipe must cover this part of the screen width; anything shorter is a tap.
    const float SWIPE_RATIO = 0.1f;

    public BlockHolder blockHolder;
    public TextMeshProUGUI themeText;
    public UITextButton playButton;
    public UITextButton unlockButton;
    public UITextButton watchAdButton;
    public UIButton settingButton;
    public UITextButton challengeButton;

    // Swipes are read only while this is on; the challenge screen turns it off.
    public bool updateEnabled;

    public int Index { get; private set; }

    int count;
    bool pressed;
    Vector3 pressPosition;

    public override void Start()
    {
        base.Start();
        ResetText();

        playButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(DO_START_GAME));
        });
        unlockButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_UNLOCK_CLICKED));
        });
        watchAdButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_WATCHAD_CLICKED));
        });
        settingButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_SETTING_CLICKED));
        });
        challengeButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_CHALLENGE_CLICKED));
        });
    }

    void Update()
    {
        if (!updateEnabled)
        {
            pressed = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            pressPosition = Input.mousePosition;
        }
        else if (pressed && Input.GetMouseButtonUp(0))
        {
            pressed = false;
            float distance = Input.mousePosition.x - pressPosition.x;
            if (Mathf.Abs(distance) < Screen.width * SWIPE_RATIO) return;

            // A finger moving left brings the next theme in.
            int next = distance < 0 ? Index + 1 : Index - 1;
            if (next >= 0 && next < Count) MoveTo(next);
        }
    }

    int Count
    {
        get { return count > 0 ? count : dataManager.themeDatas.Length; }
    }

    public override void ResetText()
    {
        playButton.text.text = dataManager.gameTextData.Play.Text;
        watchAdButton.text.text = dataManager.gameTextData.WatchAd.Text;
        challengeButton.text.text = dataManager.gameTextData.Challenge.Text + " " + dataManager.playerData.ChallengeScore + "/" + dataManager.playerData.challengeCompleted.Length;
        ResetButtons();
    }

    /// <summary>
    /// If the screen opens on another theme than the current one (the challenge reward), the
    /// carousel moves there so the current theme is the one shown.
    /// </summary>
    public void Show(int index, int count)
    {
        this.count = count;
        Index = Mathf.Clamp(index, 0, Count - 1);
        if (GameController.Instance.CurrentTheme != dataManager.themeDatas[Index])
        {
            MoveTo(Index);
        }

        ResetText();
        DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
        updateEnabled = true;
    }

    public void Hide()
    {
        updateEnabled = false;
        DoAlpha(0, 0.3f).SetEase(Ease.OutSine);
    }

    public void MoveTo(int index)
    {
        Index = Mathf.Clamp(index, 0, Count - 1);
        blockHolder.defaultBlockHolder.MoveTo(Index);
        DispatchEvent(new GamePlayEvent("OnThemeChanged", dataManager.themeDatas[Index]));
        ResetButtons();
    }

    /// <summary>
    /// Called once the shown theme is bought, before its data is marked available: it is playable
    /// now.
    /// </summary>
    public void UnLock()
    {
        ResetButtons(true);
    }

    /// <summary>
    /// An owned theme can be played. A locked one can be played once after an ad, and a coin
    /// theme can also be bought for its price.
    /// </summary>
    void ResetButtons()
    {
        ResetButtons(dataManager.themeDatas[Index].isAvailable);
    }

    void ResetButtons(bool available)
    {
        ThemeData theme = dataManager.themeDatas[Index];
        themeText.text = theme.ID;

        playButton.gameObject.SetActive(available);
        watchAdButton.gameObject.SetActive(!available);
        unlockButton.gameObject.SetActive(!available && theme.purchaseType == PurchaseType.Coin);
        unlockButton.text.text = dataManager.gameTextData.Unlock.Text + " " + theme.price;
    }
}
