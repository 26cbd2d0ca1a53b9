/*
 * Starts the app from the launch event as a coroutine. It logs screen size and language, caps the
 * frame rate at 60, sets the first theme, loads saved data, and initialises purchases, ads and
 * social services. It records a first play date if none is stored, logs the hours and whole days
 * since the last session, and stamps the new session time before saving. If a Loader exists, it
 * tweens the progress from 0.8 to 1 over 3 s and fades the loader out. Then the quality, theme and
 * title events are dispatched in that order.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;

public class OnGameLaunched : Command 
{
    public GameController gameController;
    public DataManager dataManager;
    public IAPManager iapManager;
    public SocialManager socialManager;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
		StartCoroutine(ExecuteCoroutine());
    }

	public IEnumerator ExecuteCoroutine()
	{
	    LogSystemInfo();

        Application.targetFrameRate = 60;

        // The first theme is set before LoadData and stands until the OnThemeChanged event below
        // sends the saved theme.
        gameController.CurrentTheme = dataManager.themeDatas[0];

        dataManager.LoadData();
        
        iapManager.Initialize(dataManager.productDatas);
        adsManager.Initialize(dataManager.configurationData);
        socialManager.Initialize(dataManager.configurationData);

	    Loader loader = FindObjectOfType<Loader>();

        bool useCertificate = dataManager.configurationData.validateCertificate;

        if(dataManager.playerData.firstPlayDate == string.Empty)
        {
            dataManager.playerData.firstPlayDate = UnbiasedTime.Instance.Now().ToString();
        }

        float hours = (float)(UnbiasedTime.Instance.Now() - dataManager.playerData.lastPlayDate.ToDateTime()).TotalHours;
        Debug.Log("[GameController] elapsed time since last session : " + hours);

        // Whole days are floored; for example, 50 hours gives 2.08 and so 2 days.
        int totalDays = Mathf.Floor(hours / 24f).ToInt();
        Debug.Log("[GameController] elasped day since last session : " + totalDays);

        // lastPlayDate is overwritten only after the elapsed time has been read from the old
        // value.
        dataManager.playerData.lastPlayDate = UnbiasedTime.Instance.Now().ToString();

        dataManager.SaveData();

        if(loader != null)
        {
            loader.progress = 0.8f;
            DOTween.Kill(loader);
            DOTween.To(() => loader.progress, (x) => loader.progress = x, 1, 3).SetEase(Ease.Linear);
            // Waits out the 3 s progress tween, then allows 1 s for the loader fade before the
            // title starts.
            yield return new WaitForSeconds(3);
            loader.FadeOut();
            yield return new WaitForSeconds(1);
        }

        CommandManager.DispatchEvent(new eDriven.Core.Events.Event("OnQualityChanged"));
        // The saved currentThemeIndex picks the theme, so it must be a valid index into themeDatas
        // after LoadData.
        CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", dataManager.themeDatas[dataManager.playerData.currentThemeIndex]));

        CommandManager.DispatchEvent(new GamePlayEvent("DoStartTitle"));
	}

    public void LogSystemInfo()
    {
        Debug.Log("[SystemInfo] Language : " + Application.systemLanguage);
        Debug.Log("[SystemInfo] Screen Resolution : " + Screen.width + " x " + Screen.height);
    }
}
