/*
 * Raises the game level on a timer that starts after a fixed delay from enabling. Each raise
 * speeds up every cup animation linearly, recolors the first empty yellow cup at certain levels,
 * refreshes the level labels with a pulse, keeps the best level in PlayerPrefs and awards balls
 * through BallActivator. The level is counted from 0 internally but labels show it plus one. Pause
 * stops the timer checks, and Instance finds the scene component or creates a bare one.
 */
using UnityEngine;
using System.Collections;

internal sealed class LevelManager : MonoBehaviour
{
    #region Member Fields

    // variables expressed in seconds
    private const float systemStartDelay = 36f;

    /// <summary>
    /// Cached singleton, filled lazily by Instance.
    /// </summary>
    private static LevelManager instance;

    [SerializeField]
    private int ballAwardPerLevel;

    private bool isPaused;
    private float lastLevelIncreaseTime;
    private float gameStartTime;

    /// <summary>
    /// OnEnable sets this to 0 before any level is used, so the value here only matters before the
    /// first enable.
    /// </summary>
    private int currentLevel = 1;

    [SerializeField]
    private float levelIncreaseInterval;

    [SerializeField]
    private float cupStartSpeed;

    [SerializeField]
    private float cupsSpeedIncreasePerLevel;

    [SerializeField]
    private UILabel[] levelLabels;

    [SerializeField]
    private UILabel[] highestLevelLabels;

    [SerializeField]
    private Animation[] cupAnimations;
    #endregion

    #region Member Properties

    internal static LevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Prefers a component already in the scene; a new GameObject is created only when
                // none exists.
                instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
                if (instance != null)
                    return instance;
                var gameobj = new GameObject("LevelManager");
                instance = gameobj.AddComponent<LevelManager>();
            }
            return instance;
        }
    }

    internal float LevelIncreaseInterval
    {
        get { return levelIncreaseInterval; }
        set { levelIncreaseInterval = value; }
    }

    internal float CupStartSpeed
    {
        get { return cupStartSpeed; }
        set { cupStartSpeed = value; }
    }

    internal float CupsSpeedIncreasePerLevel
    {
        get { return cupsSpeedIncreasePerLevel; }
        set { cupsSpeedIncreasePerLevel = value; }
    }

    internal UILabel[] LevelLabels
    {
        get { return levelLabels; }
        private set { levelLabels = value; }
    }

    internal UILabel[] HighestLevelLabels
    {
        get { return highestLevelLabels; }
        private set { highestLevelLabels = value; }
    }

    internal Animation[] CupAnimations
    {
        get { return cupAnimations; }
        set{ cupAnimations = value; }
    }

    #endregion

    #region Unity Overrides

    private void Awake()
    {
    }

    /// <summary>
    /// lastLevelIncreaseTime is not reset here, so on the first enable it is 0 and the first raise
    /// happens as soon as the start delay ends, if the interval is shorter than 36 seconds.
    /// Example: with an interval of 20, the level goes to 1 at 36 seconds and to 2 at 56.
    /// </summary>
    private void OnEnable()
    {
        gameStartTime = Time.time;
        currentLevel = 0;
        SetCupsAnimationSpeedTo(CupStartSpeed);
        OnLocalize();
    }

    private void Update()
    {
        if(isPaused)
            return;

        // Time.time is scaled game time, so a slowed timescale also stretches this delay.
        if (Time.time < gameStartTime + systemStartDelay)
            return;

        UpdateLevelIncreaseTimer();
    }

    #endregion

    #region Member Methods

    private void UpdateLevelIncreaseTimer()
    {
        if (IsLevelIncreaseTime())
            IncreaseLevel();
    }
    private bool IsLevelIncreaseTime()
    {
        // Uses a strict comparison. While paused, Time.time keeps moving, so after unpausing a
        // raise fires at once if the interval has already passed.
        return Time.time > lastLevelIncreaseTime + LevelIncreaseInterval;
    }

    private void IncreaseLevel()
    {
        currentLevel++;

        // The speed is computed from the level after it has been incremented, so level 1 is
        // already faster than the start speed.
        SetCupsAnimationSpeedTo(GetLevelSpeed(currentLevel));
        
        lastLevelIncreaseTime = Time.time;

        ColorACupOnLevels();

        RefreshLevelLabels(true);
        // The best level is saved before the highest labels are refreshed, so a new record shows
        // immediately.
        SetHighestLevel();
        RefreshHighestLevelLabels();

        BallActivator.Instance.InitializeNBalls(ballAwardPerLevel, true);
    }

    private void ColorACupOnLevels()
    {
        // If there is no empty yellow cup, the color for this level is skipped and never retried.
        CupBehaviour yellowCup = CupActivator.Instance.GetFirstYellowEmptyCup();
        if(yellowCup == null)
            return;

        // Recolors happen only at levels 2, 6, 11, 17, 24, 32 and 41; both 32 and 41 give Black.
        switch (currentLevel)
        {
            case 2:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Green);
                break;
            case 6:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Blue);
                break;
            case 11:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Purple);
                break;
            case 17:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Red);
                break;
            case 24:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Orange);
                break;
            case 32:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Black);
                break;
            case 41:
                yellowCup.SetCupTypeTo(BallBehaviour.ColorTypes.Black);
                break;
        }
    }

    private void RefreshLevelLabels(bool doPulseAnim = false)
    {
        foreach (UILabel label in LevelLabels)
        {
            // Each label must carry a UILocalize component, whose key supplies the word placed
            // before the number.
            string levelText = Localization.Get(label.GetComponent<UILocalize>().key);
            // Example: with currentLevel 0 the label reads the localized word, a space and 1.
            label.text = levelText + " " + (currentLevel + 1);
            if (doPulseAnim && label.animation)
                label.animation.Play();
        }
    }
    private void RefreshHighestLevelLabels()
    {
        foreach (UILabel label in HighestLevelLabels)
        {
            string levelText = Localization.Get(label.GetComponent<UILocalize>().key);
            label.text = levelText + " " + (GetHighestLevel() + 1);
        }
    }
    /// <summary>
    /// Yields one frame, then rewrites both label sets; OnLocalize starts this, so the labels
    /// update on the frame after OnEnable.
    /// </summary>
    private IEnumerator RefreshLabelsDelayed()
    {
        yield return null;

        RefreshHighestLevelLabels();
        RefreshLevelLabels();
    }
    /// <summary>
    /// Linear speed: with a start speed of 1 and an increase of 0.1 per level, level 3 gives 1.3.
    /// </summary>
    private float GetLevelSpeed(int levelNumber)
    {
        return CupsSpeedIncreasePerLevel * levelNumber + CupStartSpeed;
    }

    /// <summary>
    /// Returns 1 at level 0. With the numbers above at level 3, it returns 1 / 1.3, about 0.77.
    /// </summary>
    internal float GetLevelSpeedToInitialRatio()
    {
        return CupStartSpeed / GetLevelSpeed(currentLevel);
    }
    private void SetCupsAnimationSpeedTo(float speed)
    {
        foreach (Animation cupAnim in CupAnimations)
        {
            // Each Animation is indexed by its own clip's name, so every entry needs a default
            // clip assigned.
            cupAnim[cupAnim.clip.name].speed = speed;
        }
    }

    private static int GetHighestLevel()
    {
        // Stored under "highestLevel" as the internal 0-based level, with 0 when nothing has been
        // saved yet.
        return PlayerPrefs.GetInt("highestLevel", 0);
    }
    private void SetHighestLevel()
    {
        var oldHighestLevel = GetHighestLevel();
        // Writes only when the new level is strictly higher than the saved one.
        if(currentLevel <= oldHighestLevel)
            return;

        PlayerPrefs.SetInt("highestLevel", currentLevel);
    }

    internal void Pause(bool toggle)
    {
        isPaused = toggle;
    }

    internal void OnLocalize()
    {
        StartCoroutine(RefreshLabelsDelayed());
    }
    #endregion
}
