// One text in every language of the game.
[System.Serializable]
public class LocalizedText
{
    /// <summary>
    /// One field per GameLanguage value. The field names are the serialized keys, so they must
    /// match the data.
    /// </summary>
    public string english;
    public string korean;
    public string japanese;
    public string chineseSimplified;
    public string chineseTraditional;
    public string portugues;
    public string italian;
    public string russian;
    public string german;
    public string spanish;
    public string arabic;

    // The text in the player's language; English when that one is empty.
    public string Text
    {
        get
        {
            // Needs GameController.Instance, its dataManager and its playerData to be in place; a
            // read made before then throws.
            string text = Get(GameController.Instance.dataManager.playerData.language);
            // Covers both null and empty: a Korean player whose korean text is "" gets the english
            // text.
            if (string.IsNullOrEmpty(text))
            {
                text = english;
            }
            return text;
        }
    }

    private string Get(GameLanguage language)
    {
        switch (language)
        {
            case GameLanguage.Korean:
                return korean;
            case GameLanguage.Japanese:
                return japanese;
            case GameLanguage.ChineseSimplified:
                return chineseSimplified;
            case GameLanguage.ChineseTraditional:
                return chineseTraditional;
            case GameLanguage.Portugues:
                return portugues;
            case GameLanguage.Italian:
                return italian;
            case GameLanguage.Russian:
                return russian;
            case GameLanguage.German:
                return german;
            case GameLanguage.Spanish:
                return spanish;
            case GameLanguage.Arabic:
                return arabic;
            // English, and any value outside the enum, land here.
            default:
                return english;
        }
    }
}
