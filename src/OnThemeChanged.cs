/*
 * Takes the theme carried by the GamePlayEvent, stores it as the current theme, and applies it to
 * the background and the camera.
 */
using eDriven.Core.Events;

public class OnThemeChanged : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public DataManager dataManager;
    public BackGround backGround;
    public SnapFitCamera snapFitCamera;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        GamePlayEvent e = evt as GamePlayEvent;

        gameController.CurrentTheme = e.themeData;

        backGround.ApplyTheme(gameController.CurrentTheme);

        snapFitCamera.ApplyTheme(gameController.CurrentTheme);
    }
}
