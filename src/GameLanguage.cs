/// <summary>
/// Languages LocalizedText can show; English is also the fallback.
/// </summary>
public enum GameLanguage
{
    English,
    Korean,
    Japanese,
    ChineseSimplified,
    ChineseTraditional,
    Portugues,
    Italian,
    Russian,
    German,
    Spanish,
    Arabic
}
