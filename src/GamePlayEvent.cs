/*
 * Defines the named event types that the game passes through CommandManager, plus one event class
 * that can carry an int, player data, theme data or play data. Each constructor fills one payload
 * field at most and leaves the others at their defaults, so a listener must know from the type
 * string which field to read.
 */
using eDriven.Core.Events;

public class GamePlayEvent : Event
{
	public const string ON_TAPPED = "OnTapped";
	public const string ON_GAME_LAUNCHED = "OnGameLaunched";
	public const string DO_START_TITLE = "DoStartTitle";
    public const string ON_TITLE_CLICKED = "OnTitleClicked";
    public const string DO_START_TUTORIAL = "DoStartTutorial";
    public const string DO_START_HOME = "DoStartHome";
    public const string ON_THEME_CHANGED = "OnThemeChanged";
    public const string DO_START_GAME = "DoStartGame";
    public const string DO_RESET_GAME = "DoResetGame";
    public const string DO_SHOW_SAVE_LIFE = "DoShowSaveLife";
    public const string DO_CONTINUE_GAME = "DoContinueGame";
    public const string DO_SHOW_RESULT = "DoShowResult";
    public const string DO_RESTART_GAME = "DoRestartGame";
    public const string DO_INSERT_BLOCK = "DoInsertBlock";
    public const string ON_INSERT_SUCCEED = "OnInsertSucceed";
    public const string ON_INSERT_FAILED = "OnInsertFailed";
    public const string ON_CHALLENGE_SUCCEED = "OnChallengeSucceed";
    public const string ON_CHALLENGE_FAILED = "OnChallengeFailed";
    public const string ON_BACK_KEY_CLICKED = "OnBackKeyClicked";
    public const string ON_COIN_RECEIVED = "OnCoinReceived";
    public const string ON_RETURN_COIN_RECEIVED = "OnReturnCoinReceived";
    public const string ON_THEME_PURCHASED = "OnThemePurchased";
    public const string ON_QUALITY_CHANGED = "OnQualityChanged";

    /// <summary>
    /// Numeric payload; GameController sends ON_COIN_RECEIVED with 10000 in it.
    /// </summary>
    public int num;
    public PlayerData playerData;
    public ThemeData themeData;
    public GamePlayData gamePlayData;

    /// <summary>
    /// Type only: every payload field stays at its default, 0 or null.
    /// </summary>
    public GamePlayEvent(string type) : base(type)
    {
    }

    public GamePlayEvent(string type, int num) : base(type)
    {
        this.num = num;
    }

    public GamePlayEvent(string type, PlayerData playerData) : base(type)
    {
        this.playerData = playerData;
    }

    public GamePlayEvent(string type, ThemeData themeData) : base(type)
    {
        this.themeData = themeData;
    }

    public GamePlayEvent(string type, GamePlayData gamePlayData) : base(type)
    {
        this.gamePlayData = gamePlayData;
    }
}
