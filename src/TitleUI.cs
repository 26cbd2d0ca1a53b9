/*
 * Title screen that turns a tap on its tap area into an "OnTitleClicked" event, fades itself in,
 * switches between the animator's Press and Idle states, and on hide slides up 400 units with
 * InQuad while fading to zero over the same 0.6 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 타이틀 UI
/// </summary>
public class TitleUI : UIComponent
{
	public Image TitleImage;
	public Button tapListener;
	public Image block;
	public Image hole;

	public override void Start()
	{
		base.Start();

		tapListener.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent("OnTitleClicked"));

		});
	}

	public void Show()
	{
		DOTween.To(() => Alpha, x => Alpha = x, 1, 0.5f);
	}

	public void PlayPressAnimation()
	{
		GetComponent<Animator>().Play("Press");
	}

	public void Reset()
	{
		GetComponent<Animator>().Play("Idle");
	}

	public void Hide()
	{
		transform.GetComponent<RectTransform>().DOLocalMoveY(400, 0.6f).SetEase(Ease.InQuad);
		DOTween.To(() => Alpha, x => Alpha = x, 0, 0.6f);
	}

}
