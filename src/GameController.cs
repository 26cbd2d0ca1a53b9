/*
 * Drives the core loop of the block game. Each frame, Update applies gameSpeed as the time scale
 * unless paused and turns taps and the back key into CommandManager events. Once both current and
 * next block exist, it runs the movement, fitting and falling steps that the current GamePhase
 * allows. Fit state feeds a combo counter whose setter also steers background speed, particles and
 * music. Falling and rotation speeds come from GamePlayData, are capped by its maxima and grow
 * with level and combo; Reset and ResetSpeed restore them.
 */
using System;
using UnityEngine;
using DraronexFramework.MVC;
using eDriven.Core.Events;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : MonoBehaviour
{
    private static GameController instance;

    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                // Found lazily on first access; stays null if no GameController is in the scene,
                // and the search repeats on the next access.
                instance = FindObjectOfType<GameController>();
            }
            return instance;
        }
    }

    // 게임 진행 상태
    public GamePhase CurrentPhase { get; set; }
    
    // 현재 테마
    public ThemeData CurrentTheme { get; set; }

    // 본 스코어
    public ObscuredInt CurrentScore { get; set; }

    // 얻은 코인
    public ObscuredInt EarnedCoin { get; set; }
    
    // 누적 피트 수
    public ObscuredInt CumulativeFit { get; set; }

    // 세이브 라이프 사용한 상태인지
    public bool SaveLifeUsed { get; set; }

    // 플레이어 데이터
    public DataManager dataManager;
    
    // 소설 매니저
    public SocialManager socialManager;

    // 블락 저장소
    public BlockHolder blockHolder;

    // 사운드 이펙트터
    public SoundEffector soundEffector;
    
    // BGM 재생자
    public BGMPlayer bgmPlayer;

    // Scene Particle Generator
    public SceneParticleGenerator sceneParticleGenerator;

    // Background
    public BackGround backGround;

    // FPS Calculator
    public FPSCalculator fpsCalculator;

    // SnapFitCamera
    public SnapFitCamera snapFitCamera;

    // DynamicScript
    public DynamicScript dynamicScript;

    // UI
    public UI ui;

    [Range(0f, 1f)]
    public float gameSpeed = 1f;

    public float _fallingSpeed;

    // 다음 턴에 추가될 스피드
    public float NextTurnAdditionalFallingSpeed { get; set; }
    public float NextTurnAdditionalRotationSpeed { get; set; }

    public float _rotationSpeed;

    public bool AutoPauseOnFocus { get; set; }
    
    private bool isPaused;
    
    // Fit됐는지
    private bool isFitted;

    // 연속으로 Fit된 콤보 수
    private int fitCombo;

    // 플레이된 시간
    public float PlayedTime { get; set; }

    public float OriginalScreenWidth { get; set; }
    public float OriginalScreenHeight { get; set; }

    // 피트 된 횟수 이후 회전을 한 번도 하지 않았을 경우 콤보 리셋
    private float elapsedRotationAfterFit;

    private float elapsedTime;

    private void Start()
    {
		// Enables focus-driven pausing; OnApplicationFocus does nothing until this has run.
		AutoPauseOnFocus = true;

		OriginalScreenWidth = Screen.width;
        OriginalScreenHeight = Screen.height;

        CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_GAME_LAUNCHED));
        
		Application.logMessageReceived += HandleLog;
		Application.lowMemory += OnLowMemory;
    }
    void OnLowMemory()
    {
        // When the platform reports low memory, frees unreferenced assets and then forces a
        // garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    void HandleLog(string logString, string stackTrace, LogType type)
    {
    }
    public Action OnTapped;
    
    void OnApplicationFocus(bool focus)
    {
        if (!AutoPauseOnFocus)
        {
            return;
        }

        // Regaining focus always calls Resume, even if the game was paused for some other reason
        // before focus was lost.
        if (focus)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so a change to gameSpeed (such as the 0.2 tutorial slowdown)
        // takes effect on the next unpaused frame.
        if (!isPaused)
        {
            Time.timeScale = gameSpeed;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The command event goes out before the direct OnTapped delegate runs.
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_TAPPED));
            if (OnTapped != null)
            {
                OnTapped();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_BACK_KEY_CLICKED));
        }

        // TEST CODE
        if (Input.GetKeyDown(KeyCode.C))
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_COIN_RECEIVED, 10000));
        }
        
        // TEST CODE
        if (Input.GetKeyDown(KeyCode.R))
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnSettingResetClicked"));
        }

        // 크리쳐 크기가 최소 크기보다 작다면 바로 최소 크기로 맞춰줌 (황금 사이즈 체크를 위해)
        if (Creature.Scale < dataManager.blockFormatData.minimumCreatureScale)
        {
            Creature.Scale = dataManager.blockFormatData.minimumCreatureScale;
        }

        // Play Time 갱신
        PlayedTime += Time.deltaTime;

        // Without both blocks no phase logic runs, though PlayedTime has already advanced.
        if (blockHolder.CurrentBlock == null || blockHolder.NextBlock == null)
        {
            return;
        }

        switch (CurrentPhase)
        {
            case GamePhase.Tutorial:
                ProcessFitting();
                ProcessMovement();
                break;

            case GamePhase.Starting:
                ProcessMovement();
                break;

            case GamePhase.Moving:
                ProcessMovement();
                break;

            case GamePhase.Inserting:
                ProcessMovement();
                break;

            case GamePhase.Waiting:
                ui.playUI.lifeIndicator.FillRate = blockHolder.DistanceBetweenBlocks / 3f; // 17(최대 높이) - 14(최소 높이)
                // Accumulates rotation, not time: RotationSpeed 90 for 2 seconds adds 180. It uses
                // the base RotationSpeed, not the combo-adjusted one.
                elapsedRotationAfterFit += Time.deltaTime * RotationSpeed;
                if (elapsedRotationAfterFit > dataManager.gamePlayData.comboResetRotation
                    && FitCombo > 0)
                {
                    FitCombo = 0;
                }
                ProcessFitting();
                ProcessFalling();
                ProcessMovement();
                break;
        }
    }

    // 리셋
    public void Reset()
    {
        PlayedTime = 0;
        elapsedRotationAfterFit = 0f;
        // Starts at 1; ProcessFitting treats a score of 1 as the first tutorial block.
        CurrentScore = 1;
        SaveLifeUsed = false;
        // Goes through the FitCombo setter, so background, particles and music are reset too, and
        // those references must be assigned.
        FitCombo = 0;
        EarnedCoin = 0;
        isFitted = false;
        CumulativeFit = 0;
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0f;
        NextTurnAdditionalRotationSpeed = 0f;
    }

    public void Pause()
    {
        isPaused = true;
        // A zero time scale freezes Time.deltaTime-driven movement; audio is muted through the
        // global listener.
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }

    public void Resume()
    {
        isPaused = false;
        // Restores gameSpeed rather than 1, so a tutorial slowdown survives a pause.
        Time.timeScale = gameSpeed;
        AudioListener.volume = 1;
    }

    public bool IsPaused
    {
        get { return isPaused; }
    }

    public void DispatchEvent(Event evt)
    {
        CommandManager.DispatchEvent(evt);
    }

    // 스피드 리셋.
    public void ResetSpeed()
    {
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0f;
        NextTurnAdditionalRotationSpeed = 0f;
    }

    // 레벨에 맞춰 스피드 변경
    public void ChangeSpeed(int level)
    {
        // Compounds per level from the initial speeds, then adds the next-turn bonuses. Initial
        // falling speed 2, ratio 1.1 and level 3 give 2 × 1.331 = 2.662 plus the bonus. Every
        // assignment passes through the setter, so the maximum is applied at each step.
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;

        for (int a=0; a < level; a++)
        {
            FallingSpeed *= dataManager.gamePlayData.additionalNextTurnFallingSpeedRatio;
            RotationSpeed *= dataManager.gamePlayData.additionalNextTurnRotationSpeedRatio;
        }
        FallingSpeed += NextTurnAdditionalFallingSpeed;
        RotationSpeed += NextTurnAdditionalRotationSpeed;
    }

    public void StartGame()
    {
        PlayedTime = 0f;
        ResetSpeed();
    }

    void ProcessFalling()
    {
        // The block descends only once the tutorial has been played; during the tutorial it holds
        // its height.
        if (dataManager.playerData.tutorialPlayed)
        {
            blockHolder.CurrentBlock.transform.Translate(new Vector3(0, -CalculatedFallingSpeed * Time.deltaTime, 0));
        }

        // Dispatched on every frame that the distance stays negative, not just the first.
        if (blockHolder.DistanceBetweenBlocks < 0)
        {
            CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_INSERT_FAILED));
        }
    }

    void ProcessMovement()
    {
        float calculatedRotation = CalculatedRotationSpeed;

        // Relative slots 0 and 1 turn at full speed, slot 2 at 80% and slot 3 at 60%; inactive
        // blocks are skipped.
        if (blockHolder.GetBlockRelatively(0).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(0).Movement(calculatedRotation);
        }
        if (blockHolder.GetBlockRelatively(1).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(1).Movement(calculatedRotation);
        }
        if (blockHolder.GetBlockRelatively(2).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(2).Movement(calculatedRotation * 0.8f);
        }
        if (blockHolder.GetBlockRelatively(3).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(3).Movement(calculatedRotation * 0.6f);
        }
    }

    void ProcessFitting()
    {
        // Fit에 따른 효과 처리
        if (blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, dataManager.gamePlayData.fitThreshold, 0))
        {
            // Lerping a fixed fraction each frame eases the color toward the highlight, so how
            // fast it gets there depends on frame rate.
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, dataManager.blockFormatData.fittingHighlightColor, 0.6f);
            
            if (!dataManager.playerData.tutorialPlayed)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 1f, 0.2f);
            }

            // isFitted limits this to the frame the block enters the fit, so the sound plays once
            // per entry.
            if (!isFitted)
            {
                soundEffector.PlaySound("FitGuide", 1f, 1f);
                if (!dataManager.playerData.tutorialPlayed)
                {
                    // On the first tutorial block time slows to 0.2 and the tap guide gets true;
                    // later blocks show it with false.
                    if (CurrentScore == 1)
                    {
                        gameSpeed = 0.2f;
                        ui.tutorialUI.PlayTapGuide(true);
                    }
                    else
                    {
                        ui.tutorialUI.PlayTapGuide(false);
                    }
                }
            }

            isFitted = true;
        }
        else
        {
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, Color.grey, 0.3f);
            
            if (!dataManager.playerData.tutorialPlayed)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 0.2f, 0.2f);

                ui.tutorialUI.StopTapGuide();
            }
            // Leaving a fit during the tutorial restores normal speed.
            if (isFitted)
            {
                if (!dataManager.playerData.tutorialPlayed)
                {
                    gameSpeed = 1f;
                }
            }
            isFitted = false;
        }
    }

    public int FitCombo
    {
        get
        {
            return fitCombo;
        }
        set
        {
            fitCombo = value;
            // Any write, including 0, restarts the rotation-based combo timeout.
            elapsedRotationAfterFit = 0f;
            DOTween.Kill(backGround.fallSpeed);
            // Background fall speed tweens linearly over 0.5 s to -FitLevel/10: FitLevel 5 gives
            // -0.5.
            DOTween.To(() => backGround.fallSpeed, x => backGround.fallSpeed = x, FitLevel / -10f, 0.5f).SetEase(Ease.Linear);
            
            // Particles start above combo 7 and scale with the capped FitLevel: FitLevel 10 gives
            // gravity -0.5 and 80 particles.
            if (fitCombo > 7)
            {
                sceneParticleGenerator.BlowerGravity = -FitLevel / 20f;
                sceneParticleGenerator.BlowerParticles = FitLevel * 8;
            }
            else
            {
                sceneParticleGenerator.BlowerGravity = 0f;
                sceneParticleGenerator.BlowerParticles = 0;
            }

            if (fitCombo > 14)
            {
                // Choir fades in above combo 14 and saturates at 29: combo 20 gives 6/15 = 0.4
                // choir, so the BGM below plays at 0.6. These thresholds use the raw combo, not
                // FitLevel.
                bgmPlayer.ChoirVolume = Mathf.Min((fitCombo - 14) / 15f, 1f);
            }
            else
            {
                bgmPlayer.ChoirVolume = 0f;
            }
            
            bgmPlayer.Volume = 1f - bgmPlayer.ChoirVolume;
        }
    }

    public float FallingSpeed
    {
        get
        {
            return _fallingSpeed;
        }
        set
        {
            // Only an upper bound is applied; negative values pass through.
            _fallingSpeed = Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed, value);
        }
    }

    public float RotationSpeed
    {
        get
        {
            return _rotationSpeed;
        }
        set
        {
            _rotationSpeed = Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, value);
        }
    }

    public float CalculatedFallingSpeed
    {
        get
        {
                // Adds the combo bonus to the base speed and caps again: base 3, FitLevel 4 and
                // multiplier 0.5 give 5 unless the maximum is lower.
                return Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed, FallingSpeed + (FitLevel * dataManager.gamePlayData.fallingSpeedComboMultiplier));
        }
    }
    
    public float CalculatedRotationSpeed
    {
        get {
            return Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, RotationSpeed + (FitLevel * dataManager.gamePlayData.rotationSpeedComboMultiplier));
        }
    }

    // Fit 레벨 계산(max 적용)
    public int FitLevel
    {
        get
        {
            // The combo is capped at maximumFitLevel, so speed bonuses, background speed and
            // particles stop growing past it.
            return Mathf.Min(dataManager.gamePlayData.maximumFitLevel, fitCombo);
        }
    }

    // Fit 파티클 양 계산
    public int FitParticleAmount
    {
        get
        {
            // Uses the uncapped combo: combo 10 gives 20 + 30 = 50.
            return 20 + (fitCombo * 3);
        }
    }

    public bool IsInternetAvailable
    {
        get
        {
            return true;
        }
    }
}
