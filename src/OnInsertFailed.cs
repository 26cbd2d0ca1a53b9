/*
 * Handles a failed block insertion as a coroutine. The current block slides down onto the next
 * block while both fade to grey, and the remaining gap decides the outcome. A small failure pushes
 * the block back up and returns to the waiting phase. A game over can first offer a revival popup,
 * and the coroutine polls until that popup closes. A confirmed game over plays the fail effects,
 * waits a second and then dispatches either the save-life event or the result event.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using UnityEngine;
using DraronexFramework;

public class OnInsertFailed : DraronexFramework.MVC.Command {

	public GameController gameController;
	public DataManager dataManager;
	public UI ui;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public SnapFitCamera snapFitCamera;
    public CreatureHolder creatureHolder;
    public BGMPlayer bgmPlayer;
	public GameObject fittingFailEffectPrefab;


	private ParticleEffector fittingFailEffect;

    private bool _isRevival;
    private bool _isShow;
    /// <summary>
    /// Revival offers left outside challenge mode; it drops by one per offer and goes back to 2
    /// after a confirmed game over.
    /// </summary>
    private int RevivalCount=2;
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
	}

	private IEnumerator ExecuteCoroutine() {
		DelayedCaller.KillEvery();
		ui.Block();

		Block insertingBlock = blockHolder.CurrentBlock;
		Block takingBlock = blockHolder.NextBlock;
		// Tween length grows with the gap, for example a distance of 3.6 gives 0.2 seconds.
		float duration = blockHolder.DistanceBetweenBlocks / 18f;

		float lastInsertingBlockDistance = blockHolder.DistanceBetweenBlocks;

		gameController.CurrentPhase = GamePhase.Inserting;
		insertingBlock.currentStatus = BlockStatus.Inactive;

        insertingBlock.transform.DOMoveY(takingBlock.TopPosition + insertingBlock.Height, duration).SetEase(Ease.OutQuad);
		DOTween.To(() => insertingBlock.Color, x => insertingBlock.Color = x, Color.grey, duration).SetEase(Ease.InQuad);
		DOTween.To(() => takingBlock.Color, x => takingBlock.Color = x, Color.grey, duration).SetEase(Ease.InQuad);
		// The run ends when the gap is no larger than the height a failure removes.
		bool gameOver = lastInsertingBlockDistance <= dataManager.gamePlayData.ReduceHeightWhenFailed;
        if (gameOver)
        {
            // Once the revival ad timer reaches zero, each game over uses up one of the shared
            // revival ad credits.
            if (ADSManager._instance.ShowRevivalAdTime <= 0)
            {
                ADSManager._instance._revivalAdCount--;
            }
            if (ADSManager._instance._isChallenge || RevivalCount > 0)
            {
                if (!ADSManager._instance._isChallenge)
                    RevivalCount--;
                _isShow = true;
                ui.DisBlock();
                ui.popupDimming.Show();
                ui.watchAdUI.OnCloseClicked = () =>
                {
                    ui.popupDimming.Hide();
                    _isShow = false;
                };
                // The lambda captures the local variables. Confirming the revival clears gameOver
                // and sets the gap to 4, and the code after the wait loop then follows the
                // small-failure branch.
                ui.watchAdUI.ShowRevivalPanel("复活", () =>
                {
                    lastInsertingBlockDistance = 4;
                    gameOver = false;
                    ui.popupDimming.Hide();
                    _isShow = false;
                   
                });
            }
            else
            {
                _isShow = false;
            }
        }

        // Polls once per frame until the popup's close or revive callback clears the flag; with no
        // popup the flag is already false.
        while (_isShow)
        {

            yield return null;
        }
		
		yield return new WaitForSeconds(duration + 0.01f);

		takingBlock.currentStatus = BlockStatus.Inactive;
		insertingBlock.transform.DOKill();
		creatureHolder.transform.DOKill();

        // The creature dips by a third of the gap, capped at 0.6. A gap of 0.9 gives 0.3, and a
        // gap of 3 gives 0.6.
        creatureHolder.transform.DOLocalMoveY(Mathf.Min(0.6f, lastInsertingBlockDistance / 3f), 0.15f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            creatureHolder.transform.DOLocalMoveY(0f, 0.4f).SetEase(Ease.OutBack);
        });
        
		if (fittingFailEffect == null) fittingFailEffect = Object.Instantiate(fittingFailEffectPrefab).GetComponent<ParticleEffector>();
		fittingFailEffect.material = takingBlock.topMaterial;
        fittingFailEffect.transform.position = insertingBlock.transform.position + new Vector3(0f, 1f, 0f); 
		fittingFailEffect.Burst(15);

		// Fourteen yoyo loops of 0.02 seconds flash the block reddish for 0.28 seconds. An even
		// count ends on the starting colour.
		DOTween.To(() => insertingBlock.Color, x => insertingBlock.Color = x, Color.Lerp(Color.grey, Color.red, 0.8f), 0.02f).SetLoops(14, LoopType.Yoyo).SetEase(Ease.OutCubic);

		GarleTraSDK.Channel.Utils.Log("内容:" + lastInsertingBlockDistance + "____" + dataManager.gamePlayData.ReduceHeightWhenFailed);
		if (gameOver) {
		    if (ADSManager._instance._isChallenge)
		        ADSManager._instance._isChallenge = false;
            else RevivalCount = 2;

            // When the revival ad credits run out, they refill to 2 and an interstitial is shown.
            if (ADSManager._instance._revivalAdCount <= 0)
            {
                ADSManager._instance._revivalAdCount = 2;
                ADSManager._instance.ShowInterstitial("2");
            }
            GarleTraSDK.Channel.Utils.Log("时间:" + ADSManager._instance.ShowRevivalAdTime + "__次数:" + ADSManager._instance._revivalAdCount);

            _isRevival = false;
            gameController.FitCombo = 0;
            gameController.ui.playUI.lifeIndicator.FillRate = 0f;
            gameController.ui.playUI.lifeIndicator.RemainTime = 0;

            // The 0.2 second bump finishes before the delayed 0.3 second rise starts.
            insertingBlock.transform.DOLocalMoveY(0.25f,0.1f).SetRelative().SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo);
				
			insertingBlock.transform.DOLocalMoveY(1.5f, 1f).SetDelay(0.3f).SetRelative().SetEase(Ease.InBack); 

			snapFitCamera.transform.DOLocalMoveX (0.1f, 0.03f).SetEase (Ease.InBack).SetLoops (12, LoopType.Yoyo);
			soundEffector.PlaySound("Fail");
			bgmPlayer.Fade(0.1f);

			yield return new WaitForSeconds(1f);

			// Save-life is offered only when every check passes: internet, feature enabled, not
			// used yet, and both score thresholds met.
			bool useSaveLife = true;
			if (gameController.IsInternetAvailable == false) useSaveLife = false;
			if (dataManager.gamePlayData.saveLifeEnabled == false) useSaveLife = false;
			if (gameController.SaveLifeUsed) useSaveLife = false;
			if (gameController.CurrentScore < dataManager.gamePlayData.minimumScoreForSaveLife) useSaveLife = false;
			// The scores are divided as floats. If bestScore is 0, the result is infinity or NaN,
			// and neither is below the minimum.
			if ((float)gameController.CurrentScore / dataManager.playerData.bestScore < dataManager.gamePlayData.minimumBestScoreRatioForSaveLife) useSaveLife = false;

			if (useSaveLife) {
				CommandManager.DispatchEvent(new GamePlayEvent("DoShowSaveLife"));

            } else {
				CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
			}
		} else {
			takingBlock.transform.DOMoveY(-0.5f, 0.05f).SetEase(Ease.InQuad).SetRelative().SetLoops(2, LoopType.Yoyo);

			if (dataManager.playerData.tutorialPlayed) {
				// Target height is the landing height plus the remaining gap, minus the failure
				// penalty, plus a small FitLevel bonus. For example 2 + 1 + 3 - 1 + 5 × 0.01 =
				// 5.05.
				float targetY = takingBlock.TopPosition + insertingBlock.Height;
				targetY += lastInsertingBlockDistance;
				targetY -= dataManager.gamePlayData.ReduceHeightWhenFailed;

				targetY += gameController.FitLevel * 0.01f;

				insertingBlock.transform.DOMoveY(targetY, duration * 1.6f).SetEase(Ease.OutSine);
			} else {
				// Before the tutorial has been played, the block returns to height 0 rather than
				// the computed target.
				insertingBlock.transform.DOMoveY(0f, duration * 1.6f).SetEase(Ease.OutSine);
			}

			soundEffector.PlaySound("FailSmall");
			yield return new WaitForSeconds(duration);

			gameController.CurrentPhase = GamePhase.Waiting;
			// Reads the holder again instead of the cached locals so both current blocks are
			// reactivated.
			blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
			blockHolder.NextBlock.currentStatus = BlockStatus.Active;

			ui.DisBlock ();
		}

		// Runs after either branch, so a small failure can also reset the combo.
		if (dataManager.gamePlayData.resetComboWhenFailed) gameController.FitCombo = 0;
	}
}
