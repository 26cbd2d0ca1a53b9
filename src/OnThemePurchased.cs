/*
 * Completes a theme purchase. It logs the spend to GameAnalytics and shrinks the displayed block;
 * after 0.16 seconds it takes off the price, records the theme as owned, dispatches
 * OnThemeChanged, and re-skins the block with an unlock effect and a grow-and-spin tween. The lock
 * icon is removed at once and the data is saved a second later.
 */
using UnityEngine;
using eDriven.Core.Events;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;

public class OnThemePurchased : Command {

  public GameController gameController;
  public SnapFitCamera snapFitCamera;
  public DataManager dataManager;
  public BlockHolder blockHolder;
  public GameObject unlockEffect;
  public SoundEffector soundEffector;
  public UI ui;

  public override void Execute(eDriven.Core.Events.Event evt)
  {
    GamePlayEvent _event = evt as GamePlayEvent;
    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coin", _event.themeData.price, "Theme", _event.themeData.ID);
    GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ThemeUnlock:" + _event.themeData.ID);
    blockHolder.defaultBlockHolder.CurrentBlock.transform.DOScale(0.5f, 0.15f).SetEase(Ease.OutSine);
    // The 0.16-second delay lets the 0.15-second shrink finish before the skin is swapped and the
    // block grows back.
    DelayedCaller.DelayedCall(0.16f, delegate
    {
      // The display is first set to the balance before purchase, then ConsumeCoin takes off the
      // price on screen; the stored balance is reduced a few lines below.
      ui.coinUI.SetCoin(dataManager.playerData.coin);
      ui.coinUI.ConsumeCoin(gameController.CurrentTheme.price);
      soundEffector.PlaySound("Unlock", 1, 1);
      ui.homeUI.UnLock();
      dataManager.playerData.coin -= gameController.CurrentTheme.price;
      dataManager.playerData.AddTheme(gameController.CurrentTheme);
      gameController.CurrentTheme.isAvailable = true;
      CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", gameController.CurrentTheme));
      blockHolder.defaultBlockHolder.CurrentBlock.ApplyBlockSkin(gameController.CurrentTheme.BlockSkin.blockSkinItemDatas[0]);
      blockHolder.defaultBlockHolder.CurrentBlock.creature.ResetMaterial();
      blockHolder.defaultBlockHolder.CurrentBlock.creature.MakeHappy();
      // The effect spawns 98% of the way from the camera to the block, just in front of it.
      Object.Instantiate(unlockEffect).transform.position = Vector3.Lerp(snapFitCamera.transform.position, blockHolder.defaultBlockHolder.CurrentBlock.transform.position,0.98f);

      Block block = blockHolder.defaultBlockHolder.CurrentBlock;
      block.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
      // From() starts the rotation at 600 and eases it back to its current value over 2 seconds.
      // When the tween ends or is killed, the rotation is set to 10.
      DOTween.To(() => block.Rotation, x => block.Rotation = x, 600, 2f).From().SetEase(Ease.OutSine).OnKill(delegate {block.Rotation = 10;});
    });

    Destroy(blockHolder.defaultBlockHolder.CurrentBlock.creature.transform.Find("LockIcon").gameObject);
    DelayedCaller.DelayedCall(1, delegate
    {
      dataManager.SaveData();
    }, false, true);
  }
}
