/*
 * Drives the settings panel: Start wires each button to dispatch its own GamePlayEvent name, or to
 * open the Heyzap mediation test suite, and pushes three buttons off to the side. ResetText
 * rebuilds every label from the localized game text and the player's saved sound, taptic and
 * no-ads flags. Show calls ResetText before animating in, so toggled values are always current
 * when the panel appears. Show and Hide slide the panel vertically and fade it, and the two must
 * mirror each other's Y offset of 600.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class SettingUI : UIComponent
{
	public const string ON_SETTING_SOUND_CLICKED = "OnSettingSoundClicked";
	public const string ON_SETTING_FACEBOOK_CLICKED = "OnSettingFacebookClicked";
	public const string ON_SETTING_NOADS_CLICKED = "OnSettingNoadsClicked";
	public const string ON_SETTING_GRAPHICS_CLICKED = "OnSettingGraphicsClicked";
	public const string ON_SETTING_LANGUAGE_CLICKED = "OnSettingLanguageClicked";
	public const string ON_SETTING_RESET_CLICKED = "OnSettingResetClicked";
	public const string ON_SETTING_RESTORE_CLICKED = "OnSettingRestoreClicked";
	public const string ON_SETTING_CLOSE_CLICKED = "OnSettingCloseClicked";
	public const string ON_SETTING_TAPTIC_CLICKED = "OnSettingTapticClicked";

	public Image outLine;
	public TextMeshProUGUI setting;
	public TextMeshProUGUI versionText;
	public CloseButton closeButton;
	public UITextButton facebookLikeButton;
	public UITextButton noAdsButton;
	public UITextButton soundButton;
	public UITextButton languageButton;
	public UITextButton restoreButton;
	public UITextButton tapticButton;
	public UITextButton testAdsButton;
	public UITextButton graphicsButton;
	public UITextButton resetButton;

	public override void Start()
	{
		base.Start();//먼저 부모 start함수 불러오고
		ResetText();

		// A zero-duration tween places the restore, taptic and test-ads buttons at local X 5000 at
		// once, moving them out of view while leaving them active and wired.
		restoreButton.GetComponent<RectTransform>().DOLocalMoveX(5000, 0);
		tapticButton.GetComponent<RectTransform>().DOLocalMoveX(5000, 0);
		// Only the height changes to 475; the width is read back and kept.
		outLine.rectTransform.sizeDelta = new Vector2(outLine.rectTransform.sizeDelta.x, 475);
		testAdsButton.GetComponent<RectTransform>().DOLocalMoveX(5000, 0);
		// Listeners are added once in Start, so nothing here should run again or each click would
		// dispatch duplicate events.
		closeButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_CLOSE_CLICKED));
		});
		facebookLikeButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_FACEBOOK_CLICKED));
		});
		noAdsButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_NOADS_CLICKED));
		});
		soundButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_SOUND_CLICKED));
		});
		languageButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_LANGUAGE_CLICKED));
		});
		restoreButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_RESTORE_CLICKED));
		});
		tapticButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_TAPTIC_CLICKED));
		});
		testAdsButton.button.onClick.AddListener(() =>
		{
			Heyzap.HeyzapAds.ShowMediationTestSuite();
		});
		graphicsButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_GRAPHICS_CLICKED));
		});
		resetButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_SETTING_RESET_CLICKED));
		});
	}

	/// <summary>
	/// Runs from Start, from Show and from the UI-wide ResetText, so it must be safe to call
	/// repeatedly; every text is assigned rather than appended, except the On/Off suffix added just
	/// after its base.
	/// </summary>
	public override void ResetText()
	{
		setting.text = dataManager.gameTextData.Setting.Text;
		versionText.text = " ";

		facebookLikeButton.text.text = "<sprite=0>" + dataManager.gameTextData.FacebookLike.Text;
		noAdsButton.text.text = "<sprite=9> <color=#ff5d8f>X</color> 2";

		GarleTraSDK.Channel.Utils.Log("内容:" + dataManager.gameTextData.NoAds.Text);

		soundButton.text.text = dataManager.gameTextData.Sound.Text + ("<b><color=#ff5d8f> ");
		// Builds "Sound" plus a bold coloured suffix; for example sound == false appends the
		// localized Off text, otherwise On.
		soundButton.text.text += dataManager.playerData.sound == false ? dataManager.gameTextData.Off.Text : dataManager.gameTextData.On.Text;

		tapticButton.text.text = dataManager.gameTextData.Taptic.Text + ("<b><color=#ff5d8f> ");
		tapticButton.text.text += dataManager.playerData.taptic == false ? dataManager.gameTextData.Off.Text : dataManager.gameTextData.On.Text;

		languageButton.text.text = dataManager.gameTextData.Language.Text + ("<b><color=#ff5d8f> ") + dataManager.gameTextData.LanguageText.Text;
		languageButton.gameObject.SetActive(false);

		restoreButton.text.text = dataManager.gameTextData.IAPRestore.Text;


		// Once no-ads is owned the button is greyed and its Button component disabled, so clicks
		// stop dispatching ON_SETTING_NOADS_CLICKED; re-enabling here keeps the state correct if
		// the flag is reset.
		if (dataManager.playerData.noads == false)
		{
			noAdsButton.GetComponent<Image>().color = Color.white;
			noAdsButton.GetComponent<Button>().enabled = true;
		}
		else
		{
			noAdsButton.GetComponent<Image>().color = Color.grey;
			noAdsButton.GetComponent<Button>().enabled = false;
		}


	}

	public void Show()
	{
		ResetText();

		// Snaps the panel 600 units up before the tween, so it always drops in from the same start
		// point whatever its previous position.
		transform.GetComponent<RectTransform>().DOLocalMoveY(600, 0);

		DOTweenShortcut.DoAlpha(this, 1, 0.3f).SetEase(Ease.OutSine);
		// OutBack overshoots slightly past Y 0 before settling, over 0.6 s, while alpha reaches 1
		// in half that time.
		transform.GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
	}

	public void Hide()
	{
		// InBack pulls back first, then rises to 600 over 0.5 s; Show later restores Y from that
		// spot.
		transform.GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
		DOTweenShortcut.DoAlpha(this, 0, 0.5f).SetEase(Ease.OutSine);
	}

}
