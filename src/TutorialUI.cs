/*
 * Tutorial overlay with two independent parts: the "make bigger planet" text, faded through its
 * own alpha, and a tap guide, faded through its CanvasGroup and animated by an Animator. Start
 * hides both and the whole component, so each Show call must come before anything is visible.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class TutorialUI : UIComponent
{
	public TextMeshProUGUI makeBiggerPlanet;
	public CanvasGroup tapGuideCanvasGroup;
	public Animator tapGuideAnimator;

	public override void Start()
	{
		makeBiggerPlanet.DOFade(0, 0);
		tapGuideCanvasGroup.alpha = 0;
		Alpha = 0;
	}

	public override void ResetText()
	{
		makeBiggerPlanet.text = dataManager.gameTextData.MakeBiggerPlanet.Text;
	}

	public void ShowMakeBiggerPlanet()
	{
		ResetText();

		makeBiggerPlanet.DOFade(1, 0);
		DOTweenShortcut.DoAlpha(this, 1, 1).SetEase(Ease.Linear);
	}

	public void HideMakeBiggerPlanet()
	{
		makeBiggerPlanet.DOFade(0, 0.5f);
	}

	public void ShowTapGuide()
	{
		tapGuideCanvasGroup.DOFade(1, 0.3f);
	}

	public void PlayTapGuide(bool loop)
	{
		// Playback is scaled inversely to game speed; for gameSpeed 2 the animator runs at 0.5.
		// Both states restart from normalized time 0.
		tapGuideAnimator.speed = 1 / GameController.Instance.gameSpeed;
		if (loop) tapGuideAnimator.Play("TapGuideLoop", 0, 0);
		else tapGuideAnimator.Play("TapGuide", 0, 0);
	}

	public void StopTapGuide()
	{
		// Speed 0 plus a restart at time 0 freezes the guide on the first frame of TapGuide;
		// PlayTapGuide restores the speed.
		tapGuideAnimator.speed = 0;
		tapGuideAnimator.Play("TapGuide", 0, 0);
	}
	public void HideTapGuide()
	{
		tapGuideCanvasGroup.DOFade(0, 0.3f);
	}

	public void Hide()
	{
		DOTweenShortcut.DoAlpha(this, 0, 0.5f).SetEase(Ease.Linear);
	}

}
