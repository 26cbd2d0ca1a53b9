/*
 * Root UI holder that owns every panel, the dimmers, a full-screen black fader and an input
 * blocker. Awake turns all panels on so their own Start runs, starts the screen black, and listens
 * for the block and unblock commands; Start then clears the blocker. Reset hides dimmers and sets
 * every panel's alpha to 0, and FadeIn and FadeOut drive the fader.
 */
using UnityEngine;
using eDriven.Core.Events;
using DG.Tweening;
using UnityEngine.UI;
using DraronexFramework.MVC;

public class UI : MonoBehaviour 
{
	public const string DO_BLOCK_UI = "DoBlockUI";
	public const string DO_DISBLOCK_UI = "DoDisblockUI";

	public RectTransform holder;
	public CanvasGroup blackFader;
	public TitleUI titleUI;
	public HomeUI homeUI;
	public TutorialUI tutorialUI;
	public CoinUI coinUI;
	public PlayUI playUI;
	public SaveLifeUI saveLifeUI;
	public ResultUI resultUI;
	public SettingUI settingUI;
	public LanguageUI languageUI;
	public WatchAdUI watchAdUI;
	public ConfirmPopupUI confirmPopupUI;
	public CancelPopupUI cancelPopupUI;
	public UnderBannerUI underBannerUI;
	public FreeGiftUI freeGiftUI;
	public ChallengeUI challengeUI;
	public PauseUI pauseUI;

	public Dimming dimming;
	public Dimming popupDimming;
	public Button blocker;

	void Awake()
	{
		// Starts fully black so panels are not seen before FadeIn is called.
		blackFader.alpha = 1;

		// Unity runs Start only on active objects, so each panel is switched on here to let its
		// listeners and initial state be set up; visibility is then handled through Alpha.
		dimming.gameObject.SetActive (true);
		popupDimming.gameObject.SetActive(true);

		blackFader.gameObject.SetActive (true);
		playUI.gameObject.SetActive (true);
		titleUI.gameObject.SetActive (true);
		saveLifeUI.gameObject.SetActive (true);
		resultUI.gameObject.SetActive (true);
		homeUI.gameObject.SetActive (true);
		tutorialUI.gameObject.SetActive(true);
		settingUI.gameObject.SetActive (true);
		languageUI.gameObject.SetActive (true);
		watchAdUI.gameObject.SetActive (true);
		confirmPopupUI.gameObject.SetActive(true);
		cancelPopupUI.gameObject.SetActive(true);
		underBannerUI.gameObject.SetActive (true);
		freeGiftUI.gameObject.SetActive(true);
		challengeUI.gameObject.SetActive(true);
		pauseUI.gameObject.SetActive(true);

		// Other code can block or unblock input by dispatching these event names through
		// CommandManager instead of holding a reference to this object.
		CommandManager.AddEventListener(DO_BLOCK_UI, delegate(eDriven.Core.Events.Event evt)
		{
			Block();

		});

		CommandManager.AddEventListener(DO_DISBLOCK_UI, delegate(eDriven.Core.Events.Event evt)
		{
			DisBlock();
		});
	}

	public void ResetText()
	{
		playUI.ResetText();
		titleUI.ResetText();
		saveLifeUI.ResetText();
		resultUI.ResetText();
		homeUI.ResetText();
		tutorialUI.ResetText();
		settingUI.ResetText();
		watchAdUI.ResetText();
		confirmPopupUI.ResetText();
		cancelPopupUI.ResetText();
		underBannerUI.ResetText();
		challengeUI.ResetText();
		pauseUI.ResetText();
	}

	public void Reset()
	{
		dimming.Hide();
		popupDimming.Hide();

		coinUI.Alpha = 0;
		playUI.Alpha = 0;
		titleUI.Alpha = 0;
		saveLifeUI.Alpha = 0;
		resultUI.Alpha = 0;
		homeUI.Alpha = 0;
		tutorialUI.Alpha = 0;
		settingUI.Alpha = 0;
		languageUI.Alpha = 0;
		watchAdUI.Alpha = 0;
		confirmPopupUI.Alpha = 0;
		cancelPopupUI.Alpha = 0;
		underBannerUI.Alpha = 0;
		freeGiftUI.Alpha = 0;
		challengeUI.Alpha = 0;
		pauseUI.Alpha = 0;

		coinUI.Reset();
	}


	void Start()
	{
		DisBlock();
	}

	public void FadeIn(float time)
	{
		// When alpha reaches 0 the fader is deactivated, so the transparent overlay no longer
		// stays active over the UI.
		DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 0, time).OnComplete(() =>
		{
			blackFader.gameObject.SetActive(false);
		});
	}

	public void FadeOut(float time)
	{
		// Reactivated first because FadeIn leaves it inactive.
		blackFader.gameObject.SetActive(true);
		DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 1, time);
	}

	public void Block()
	{
		blocker.gameObject.SetActive(true);
	}

	public void DisBlock()
	{
		blocker.gameObject.SetActive(false);
	}

	public bool IsBlocked
	{
		// Blocked means the blocker object itself is active, regardless of its parents.
		get { return blocker.gameObject.activeSelf; }
	}
}
