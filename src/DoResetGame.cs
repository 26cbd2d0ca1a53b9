using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;

/// <summary>
/// Puts everything back where a run starts: scores, panels, block sets, and what the last run left
/// in the scene. Also runs at launch, when there is nothing to clear.
/// </summary>
public class DoResetGame : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public BlockHolder blockHolder;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;
    public BackGround backGround;
    public SnapFitCamera snapFitCamera;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        gameController.Reset();
        ui.Reset();
        dataManager.ResetBlockSetData();

        blockHolder.Clear();
        creatureManager.Clear();
        Creature.Scale = 1f;
        creatureHolder.transform.DOKill();
        creatureHolder.transform.localScale = Vector3.one;

        backGround.Scale = 1f;
        backGround.Y = 0f;

        // A result shake may still be running on the camera.
        snapFitCamera.transform.DOKill();
    }
}
