/*
 * Tidies freshly loaded player data and applies it. Ad counters reset, an out-of-range theme index
 * falls back to 0, the language follows the device unless the player picked one, and theme
 * availability is rebuilt. The sound pause state, coin display and UI text are then refreshed from
 * the data.
 */
using UnityEngine;

public class OnPlayerDataLoaded : DraronexFramework.MVC.Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData.adsCount = 0;
        dataManager.playerData.squarePromoAdsCount = 0;

        // Any index at or past the end of themeDatas resets to the first theme.
        if(dataManager.playerData.currentThemeIndex >= dataManager.themeDatas.Length)
        {
            dataManager.playerData.currentThemeIndex = 0;
        }

        // The device language is applied again on every load until the user changes the language.
        // Device languages not listed fall back to English.
        if (!dataManager.playerData.languageChangedByUser)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    dataManager.playerData.language = GameLanguage.Korean;
                    break;
                case SystemLanguage.ChineseTraditional:
                    dataManager.playerData.language = GameLanguage.ChineseTraditional;
                    break;
                case SystemLanguage.ChineseSimplified:
                    dataManager.playerData.language = GameLanguage.ChineseSimplified;
                    break;
                case SystemLanguage.Japanese:
                    dataManager.playerData.language = GameLanguage.Japanese;
                    break;
                case SystemLanguage.Portuguese:
                    dataManager.playerData.language = GameLanguage.Portugues;
                    break;
                case SystemLanguage.Italian:
                    dataManager.playerData.language = GameLanguage.Italian;
                    break;
                case SystemLanguage.Russian:
                    dataManager.playerData.language = GameLanguage.Russian;
                    break;
                case SystemLanguage.German:
                    dataManager.playerData.language = GameLanguage.German;
                    break;
                case SystemLanguage.Spanish:
                    dataManager.playerData.language = GameLanguage.Spanish;
                    break;
                case SystemLanguage.Arabic:
                    dataManager.playerData.language = GameLanguage.Arabic;
                    break;
                default:
                    dataManager.playerData.language = GameLanguage.English;
                    break;
            }
        }

        foreach (ThemeData themeData in dataManager.themeDatas)
        {
            // Normal themes are always available and are added to the player's themes. Other
            // themes are available only if already owned. The isAvailable flag lives on the
            // ThemeData objects, not in player data.
            if(themeData.purchaseType == PurchaseType.Normal || dataManager.playerData.HasTheme(themeData))
            {
                themeData.isAvailable = true;
                dataManager.playerData.AddTheme(themeData);
            }
            else
            {
                themeData.isAvailable = false;
            }
        }

        // The audio listener is paused whenever sound is turned off.
        AudioListener.pause = !dataManager.playerData.sound;
        ui.coinUI.SetCoin(dataManager.playerData.coin);
        ui.ResetText();
    }
}
