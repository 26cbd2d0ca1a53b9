/*
 * Plays the free-gift reward as a coroutine. Input is blocked and the square banner hidden, the
 * gift animation plays over a dimming layer, then a coin reward is dispatched and input unblocked
 * before the gift fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;

public class OnFreeGiftClicked : Command {

  public UI ui;
  public ADSManager adsManager;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    StartCoroutine(ExecuteCoroutine());
  }

  IEnumerator ExecuteCoroutine()
  {
    ui.Block();
    adsManager.HideSquareBanner();
    yield return new WaitForSeconds(0.3f);
    ui.resultUI.HideFreeGift();
    ui.popupDimming.Show();
    ui.freeGiftUI.Alpha = 1f;
    ui.freeGiftUI.PlayAnimation();
    yield return new WaitForSeconds(1.3f);
    // The reward drops by 10 for every 15 plays and never goes below 40. A playCount of 37 gives
    // 100 - 2*10 = 80, and 200 gives -30, which is raised to 40.
    float percent = 100f - Mathf.Floor(GameController.Instance.dataManager.playerData.playCount / 15f) * 10f;
    if (percent < 40)
    {
      percent = 40f;
    }
    GameController.Instance.DispatchEvent(new GamePlayEvent("OnCoinReceived", percent.ToInt()));
    yield return new WaitForSeconds(0.5f);
    ui.DisBlock();
    yield return new WaitForSeconds(0.5f);
    ui.freeGiftUI.Alpha = 0f;
  }
}
