// Speeds, heights and rewards of one game mode.
[System.Serializable]
public class GamePlayData
{
    public enum GamePlayMode
    {
        Normal,
        Challenge
    }

    public GamePlayMode gamePlayMode;
    // Score to reach exactly in a challenge, and which challenge this is
    public int challengeScore;
    public int gamePlayModeIndex;

    // Speeds
    public float initialFallingSpeed;
    public float initialRotationSpeed;
    public float maximumFallingSpeed;
    public float maximumRotationSpeed;
    public float additionalFallingSpeed;
    public float additionalRotationSpeed;
    public float additionalNextTurnFallingSpeedRatio;
    public float additionalNextTurnRotationSpeedRatio;
    public float fallingSpeedComboMultiplier;
    public float rotationSpeedComboMultiplier;

    // Fitting and combo
    public float fitThreshold;
    public float comboResetRotation;
    public int maximumFitLevel;
    public int slowerSpeedAtEvery;
    public int changeThemeAtEvery;

    // Coins
    public int giveCoinEvery;
    public int coinAmount;
    public int bonusCoinAmount;
    public bool giveCoinEnabled;

    // Save life
    public bool saveLifeEnabled;
    public int minimumScoreForSaveLife;
    public float minimumBestScoreRatioForSaveLife;

    public bool resetComboWhenFailed;

    // Heights
    public float additionalHeightRatioWhenSucceed;
    public float ReduceHeightWhenFailed;
    public float AddHeightWhenSucceed;

    // Rotation ratios handed to new blocks in turn
    public float[] blockMovements;

    [System.NonSerialized]
    private int blockMovementIndex;

    public float NextBlockMovement()
    {
        if (blockMovementIndex >= blockMovements.Length)
        {
            blockMovementIndex = 0;
        }
        return blockMovements[blockMovementIndex++];
    }

    // Starts the turn of rotation ratios again.
    public void Reset()
    {
        blockMovementIndex = 0;
    }
}
