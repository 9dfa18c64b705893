/*
 * Central state machine for the game. SetGameState records a state and runs its handler, which
 * shows and hides the NGUI panels and pauses, resumes, enables or disables the ball, cup, level
 * and score systems. Restart and RewardContinue end by switching to Game, and Continue resumes
 * play and records Game as the state. Disabling CupActivator in these steps triggers its reset of
 * all cups. It also owns the coroutine that eases the timescale when play starts, so that pausing
 * can stop it.
 */
using UnityEngine;
using System.Collections;

sealed class GameStateManager : MonoBehaviour
{
    private static GameStateManager instance;
    

    #region Serialized Fields

    [SerializeField]
    private UIPanel panelGame;

    [SerializeField]
    private UIPanel panelMenu;

    [SerializeField]
    private UIPanel panelPause;

    [SerializeField]
    private UIPanel panelGameOver;

    #endregion

    /// <summary>
    /// The running timescale coroutine, kept so a pause or a new lerp can stop it first.
    /// </summary>
    private IEnumerator timescaleLerpCoroutine;
    


    #region Properties

    internal static GameStateManager Instance
    {
        get
        {
            if (instance != null)
                return instance;


            instance = FindObjectOfType(typeof(GameStateManager)) as GameStateManager;

            if (instance != null)
                return instance;


            var container = new GameObject("GameStateManager");
            instance = container.AddComponent<GameStateManager>();

            return instance;
        }
    }


    internal GameStates CurrentGameState
    {
        get;
        private set;
    }


    internal UIPanel PanelGame
    {
        get
        {
            return panelGame;
        }
    }


    internal UIPanel PanelMenu
    {
        get
        {
            return panelMenu;
        }
    }

    internal UIPanel PanelPause
    {
        get
        {
            return panelPause;
        }
    }

    internal UIPanel PanelGameOver
    {
        get
        {
            return panelGameOver;
        }
    }

    #endregion



    #region GameState Enumeration
    
    internal enum GameStates
    {
        Menu,
        Game,
        Pause,
        Continue,
        Restart,
        GameOver,
        RewardContinue
    }

    #endregion


    /// <summary>
    /// Starts in Menu, which disables the game systems and shows only the menu panel.
    /// </summary>
    private void Awake()
    {
        // initial game state
        SetGameState(GameStates.Menu);
    }

    internal void SetGameState(GameStates state)
    {
        // The state is stored before its handler runs, so handlers that switch again (Restart,
        // RewardContinue) leave the final state in place.
        CurrentGameState = state;

        switch (CurrentGameState)
        {
            case GameStates.Menu:
                SetToMenu();
                break;
            case GameStates.Game:
                SetToGame();
                break;
            case GameStates.Pause:
                SetToPause();
                break;
            case GameStates.Restart:
                SetToRestart();
                break;
            case GameStates.Continue:
                SetToContinue();
                break;
            case GameStates.GameOver:
                SetToGameOver();
                break;
            case GameStates.RewardContinue:
                SetToRewardContinue();
                break;
        }
    }



    private void SetToMenu()
    {
        DisableGameSystems();

        NGUITools.SetActive(PanelGame.gameObject, false);
        NGUITools.SetActive(PanelPause.gameObject, false);
        NGUITools.SetActive(PanelGameOver.gameObject, false);
        NGUITools.SetActive(PanelMenu.gameObject, true);
    }

    private void SetToGame()
    {
        NGUITools.SetActive(PanelMenu.gameObject, false);
        NGUITools.SetActive(PanelGameOver.gameObject, false);
        NGUITools.SetActive(PanelPause.gameObject, false);
        NGUITools.SetActive(PanelGame.gameObject, true);


        // Pause flags are cleared before the systems are enabled.
        BallActivator.Instance.Pause(false);
        CupActivator.Instance.Pause(false);


        LevelManager.Instance.Pause(false);
        EnableGameSystems();

        BallActivator.Instance.InitializeOriginalBallList();
    }

    private void SetToRewardContinue()
    {
        // Disabling and re-enabling the two activators runs CupActivator's OnDisable reset while
        // the level and score systems stay untouched.
        BallActivator.Instance.enabled = false;
        CupActivator.Instance.enabled = false;
        BallActivator.Instance.enabled = true;
        CupActivator.Instance.enabled = true;
        SetGameState(GameStates.Game);
    }

    private void SetToRestart()
    {
        // Disabling CupActivator resets the cups; SetToGame then enables everything again.
        DisableGameSystems();
        SetGameState(GameStates.Game);
    }


    private void SetToPause()
    {
        BallActivator.Instance.Pause(true);
        CupActivator.Instance.Pause(true);
        LevelManager.Instance.Pause(true);

        // A timescale of 0 freezes physics and scaled time, and the ease-in coroutine is stopped
        // so it cannot raise the timescale while paused.
        Time.timeScale = 0f;
        if (timescaleLerpCoroutine != null)
        {
            StopCoroutine(timescaleLerpCoroutine);
        }

        NGUITools.SetActive(PanelPause.gameObject, true);
    }

    private void SetToContinue()
    {
        NGUITools.SetActive(PanelPause.gameObject, false);

        Time.timeScale = 1f;
        BallActivator.Instance.Pause(false);
        CupActivator.Instance.Pause(false);
        LevelManager.Instance.Pause(false);

        // Recorded as Game so code such as InputProcessor treats play as running again.
        CurrentGameState = GameStates.Game;
    }


    private void SetToGameOver()
    {
        // Cups not yet lost are all made to fall at once.
        if (CupActivator.Instance.IsAnyCupsLeft())
        {
            CupActivator.Instance.ActivateAllCupPhysics();
        }
        
        BallActivator.Instance.Pause(true);
        CupActivator.Instance.Pause(true);
        LevelManager.Instance.Pause(true);

        NGUITools.SetActive(PanelGame.gameObject, false);
        NGUITools.SetActive(PanelGameOver.gameObject, true);

        AdsManager.Instance.DisplayInterstitialIfReady();
        PlayGameServicesManager.SubmitScore(ScoreSystem.Instance.CurrentScore);

        CupActivator.Instance.InitializeAllCupScoreLabels();
        CupActivator.Instance.InitializeAllCupScores();

        LevelManager.Instance.OnLocalize();
    }


    /// <summary>
    /// Turns off the four game systems; for CupActivator this also runs its cup reset.
    /// </summary>
    private void DisableGameSystems()
    {
        BallActivator.Instance.enabled = false;
        CupActivator.Instance.enabled = false;
        LevelManager.Instance.enabled = false;
        ScoreSystem.Instance.enabled = false;
    }

    private void EnableGameSystems()
    {
        BallActivator.Instance.enabled = true;
        CupActivator.Instance.enabled = true;
        LevelManager.Instance.enabled = true;
        ScoreSystem.Instance.enabled = true;
    }

    public void LerpPlayTimescale()
    {
        if (timescaleLerpCoroutine != null)
        {
            StopCoroutine(timescaleLerpCoroutine);
        }
        // The coroutine comes from TimescaleLerper but is started on this object, so StopCoroutine
        // here can halt it.
        timescaleLerpCoroutine = TimescaleLerper.Instance.Lerp(10f, 1f, 1.5f);
        StartCoroutine(timescaleLerpCoroutine);
    }
}
