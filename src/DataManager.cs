/*
 * Holds the game's inspector-assigned data assets and the player's saved state, and hands out
 * blocks in order from a ring of block sets. Awake selects the normal play data, puts the block
 * set cursor at -1 and initializes every theme. LoadData and SaveData move PlayerData as JSON
 * through ObscuredPrefs and dispatch an event afterwards. GetBlock walks currentBlockIndex through
 * the current set and calls MoveNextBlockSetData when the set is used up, wrapping back to set 0.
 */
using UnityEngine;
using DraronexFramework.MVC;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataManager : MonoBehaviour
{
    public const string DO_PLAYER_DATA_RESET = "DoPlayerDataReset";
    public const string ON_PLAYER_DATA_LOADED = "OnPlayerDataLoaded";
    public const string ON_PLAYER_DATA_SAVED = "OnPlayerDataSaved";

    // 컨피규레이션 데이터
    public ConfigurationData configurationData;
    
    // 게임 플레이 데이터
    public GamePlayData normalGamePlayData;
    public GamePlayData[] challengeDatas;
    [System.NonSerialized]
    public GamePlayData gamePlayData;

    // 블락 폼멧 데이터
    public BlockFormatData blockFormatData;
    
    // 플레이어 데이터
    public PlayerData playerData;

    // 퀄리티 데이터
    public QualityData bestQualityData;
    public QualityData mediumQualityData;
    public QualityData lowQualityData;
    public QualityData lowerQualityData;
    public QualityData lowestQualityData;

    // 텍스트 데이터
    public GameTextData gameTextData;

    // 블락 셋 데이터
    public BlockSetData[] blockSetDatas;
    // 현재 뽑을 블락셋 데이터 인덱스
    [System.NonSerialized]
    public int currentBlockSetIndex;
    // 현재 뽑을 블락 데이터 인덱스
    [System.NonSerialized]
    public int currentBlockIndex;
    // 프로덕트 데이터
    public ProductData[] productDatas;

    // 테마 데이터
    public ThemeData[] themeDatas;

    void Awake()
    {
        gamePlayData = normalGamePlayData;
        // -1 means no set is current yet: CurrentBlockSetData throws until MoveNextBlockSetData
        // brings the index to 0.
        currentBlockSetIndex = -1;

        foreach (ThemeData current in themeDatas)
        {
            current.Initialize();
        }

        // Both coin rewards are forced to 100 at startup, overriding whatever the configuration
        // asset holds.
        configurationData.rewardAdCoin = 100;
        configurationData.bannerRewardAdCoin = 100;
    }

    // 플레이어 데이터 로드하기
    public void LoadData()
    {
        // With no saved key, playerData stays as assigned in the inspector, and the loaded event
        // is still dispatched below.
        if (ObscuredPrefs.HasKey("PlayerData"))
        {
             // 로드 작업

            Debug.Log("[Data Manager] Loading Player Data");

            try
            {
				// Malformed JSON throws here; the catch logs it and leaves playerData unchanged.
				playerData = JsonUtility.FromJson<PlayerData>(ObscuredPrefs.GetString("PlayerData"));
                
				Debug.Log("[Data Manager] Player Data Loaded.");
            }
            catch (System.Exception e)
            {
                Debug.LogError("[Data Manager] Player Data Load Failed ," + e);
            }
        }
	    // Dispatched on every path, including a failed parse, so listeners cannot tell a real load
	    // from a fallback.
	    CommandManager.DispatchEvent(new GamePlayEvent(ON_PLAYER_DATA_LOADED));
    }

    // 플레이어 데이터 저장하기
    public void SaveData()
    {
        Debug.Log("[Data Manager] Saving Player Data.");
        string saveData = JsonUtility.ToJson(playerData);
        ObscuredPrefs.SetString("PlayerData", saveData);
        Debug.Log("[Data Manager] Player Data Saved.");

        CommandManager.DispatchEvent(new GamePlayEvent(ON_PLAYER_DATA_SAVED));
    }

    public void ResetBlockSetData()
    {
        // Block index restarts at 0 while the set cursor stays where it is, and every set's own
        // Reset is called.
        currentBlockIndex = 0;
        foreach (BlockSetData current in blockSetDatas)
        {
            current.Reset();
        }
    }

    // 현재 블락 셋 데이터를 리턴한다.
    public BlockSetData CurrentBlockSetData
    {
        get {  return blockSetDatas[currentBlockSetIndex]; }
    }

    // 다음 블락 셋 데이터를 리턴한다.
    public BlockSetData NextBlockSetData
    {
        get {
            int nextIndex = currentBlockSetIndex;
            nextIndex++;
            // Wraps past the last set: with 3 sets and current index 2 this returns set 0; from
            // the startup value -1 it also returns set 0.
            if (nextIndex == blockSetDatas.Length)
            {
                nextIndex = 0;
            }
            return blockSetDatas[nextIndex];
        }
    }

    // 처음 블락 데이터 리턴
    public Block GetInitialBlock()
    {
        return CurrentBlockSetData.GetInitialBlock();
    }

    // 블락 데이터 뽑아서 리턴
    public Block GetBlock()
    {
        Block returnBlock;
        // At index 80 the block comes from the next set instead of the current one, using the same
        // index.
        if (currentBlockIndex == 80)
        {
            returnBlock = NextBlockSetData.GetBlock(currentBlockIndex);
        }
        else
        {
            returnBlock = CurrentBlockSetData.GetBlock(currentBlockIndex);
        }
        currentBlockIndex++;

        // Checked against the current set's length after incrementing. With 81 prefabs, drawing
        // index 80 makes the index 81, which resets it to 1 and advances the set. Index 0 comes
        // back only through ResetBlockSetData.
        if (currentBlockIndex == CurrentBlockSetData.blockSetPrefabs.Length)
        {
            currentBlockIndex = 1;
            MoveNextBlockSetData();
        }

        return returnBlock;
    }

    //  다음 블락 셋 데이터로 이동
    public void MoveNextBlockSetData()
    {
        currentBlockSetIndex++;
        // Only set 0 is reset on wraparound; other sets keep their state as the cursor passes
        // them.
        if (currentBlockSetIndex == blockSetDatas.Length)
        {
            currentBlockSetIndex = 0;
            CurrentBlockSetData.Reset();
        }
    }

    // 해당 타입 프로덕트 데이터 리턴
    public ProductData GetProductDataByType(ProductDataType productDataType)
    {
        // First match wins; null when no product has the type.
        foreach (ProductData current in productDatas)
        {
            if (productDataType == current.productDataType)
            {
                return current;
            }
        }
        return null;
    }

    // 현재 Screen 비율을 앞 4글자 문자열로 리턴
    public static string ScreenRatio
    {
        get
        {
            // Formats to six decimals and keeps the first four characters, truncating. 1080/1920
            // gives "0.562500" and then "0.56"; 1920/1080 gives "1.777778" and then "1.77". The
            // decimal separator follows the current culture.
            return ((float)Screen.width / Screen.height).ToString("F6").Substring(0, 4);
        }
    }

    // 현재 퀄리티에 따른 데이터 리턴
    public QualityData CurrentQualityData
    {
        get
        {
            if (playerData.quality == GameQuality.Best)
            {
                return bestQualityData;
            }
            else if (playerData.quality == GameQuality.Medium)
            {
                return mediumQualityData;
            }
            else if (playerData.quality == GameQuality.Low)
            {
                return lowQualityData;
            }
            else if (playerData.quality == GameQuality.Lower)
            {
                return lowerQualityData;
            }
            else if (playerData.quality == GameQuality.Lowest)
            {
                return lowestQualityData;
            }
            // Any quality value not listed above falls back to the best settings.
            return bestQualityData;
        }
    }

    // 챌린지 인덱스 계산
    public int ChallengeThemeIndex
    {
        get {
            for (int i = 0; i < themeDatas.Length; i++)
            {
                if (themeDatas[i].purchaseType == PurchaseType.Challenge)
                {
                    return i;
                }
            }

            // Also 0 when no theme is a challenge, which looks the same as theme 0 being the
            // challenge.
            return 0;
        }
    }
}
