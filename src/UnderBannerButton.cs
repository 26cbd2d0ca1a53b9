/*
 * Button helper for the under-banner area: each click plays a 0.2 s OutSine scale punch from 0.9
 * back to the current scale, plays the "Click" sound, then invokes OnUnderBannerClicked if a
 * handler was assigned.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnderBannerButton : MonoBehaviour {

	public Button button;
	public TextMeshProUGUI Text;
	public Action OnUnderBannerClicked;
	public SoundEffector soundEffector;

	void Start () {
		button.onClick.AddListener(() =>
		{
			GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
			soundEffector.PlaySound("Click", 1f, 1f);
			if (OnUnderBannerClicked != null) OnUnderBannerClicked();
		});
	}
}
