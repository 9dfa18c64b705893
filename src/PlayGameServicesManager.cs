/*
 * Asks the game service manager to connect when this component wakes. While enabled, it subscribes
 * handlers that only log connection changes and leaderboard results. It exposes static calls that
 * show the leaderboard UI and submit a score, both against one leaderboard id.
 */
using UnityEngine;

internal sealed class PlayGameServicesManager : MonoBehaviour
{

    /// <summary>
    /// The single leaderboard id shared by ShowLeaderboards and SubmitScore.
    /// </summary>
    private const string leaderboardID = "YOUR_LEADERBOARD_ID";

    private static PlayGameServicesManager instance;
    internal static PlayGameServicesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(PlayGameServicesManager)) as PlayGameServicesManager;
                if (instance != null)
                    return instance;
                var gameobj = new GameObject("PlayGameServicesManager");
                instance = gameobj.AddComponent<PlayGameServicesManager>();
            }
            return instance;
        }
    }

    #region Event listeners

    private void OnPlayerConnected()
    {
        Debug.Log("Player connected to GPGS");
    }

    private void OnPlayerDisconnected()
    {
        Debug.Log("Player disconnected from GPGS");
    }

    private void OnScoreSubmitted(UM_LeaderboardResult result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("Player score sent!");
        }
        else
        {
            // On failure, the log line appends the result's error description.
            Debug.Log("Player score submitting failed! " + result.Error.Description);
        }
    }

    private void OnScoreListLoaded(UM_LeaderboardResult result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("Score list loaded!");
        }
        else
        {
            Debug.Log("Score list couldn't be loaded " + result.Error.Description);
        }
    }

    #endregion

    #region Unity Overrides

    /// <summary>
    /// Without this awake UM_GameServiceManager won't initialize when you are on main scene, it will on the first loaded scene
    /// </summary>
    private void Awake()
    {
        // Awake runs before OnEnable, so the connect request is issued before the event handlers
        // are attached.
        SA_Singleton<UM_GameServiceManager>.instance.Connect();
    }

    private void OnEnable()
    {
        ToggleEvents(true);
    }

    private void OnDisable()
    {
        ToggleEvents(false);
    }

    #endregion

    #region Member Methods

    /// <summary>
    /// The add and remove lists must stay matched, so that OnDisable detaches every handler
    /// OnEnable attached and a disabled object is not called back.
    /// </summary>
    private void ToggleEvents(bool toggle)
    {
        //listen for GMS events
        if (toggle)
        {
            UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
            UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
            UM_GameServiceManager.ActionScoreSubmitted += OnScoreSubmitted;
            UM_GameServiceManager.ActionScoresListLoaded += OnScoreListLoaded;
        }
        else
        {
            UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
            UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
            UM_GameServiceManager.ActionScoreSubmitted -= OnScoreSubmitted;
            UM_GameServiceManager.ActionScoresListLoaded -= OnScoreListLoaded;
        }
    }

    /// <summary>
    /// Static, so callers need no instance of this class; both calls go through
    /// UM_GameServiceManager.Instance.
    /// </summary>
    internal static void ShowLeaderboards()
    {
        UM_GameServiceManager.Instance.ShowLeaderBoardUI(leaderboardID);

    }

    internal static void SubmitScore(int score)
    {
        UM_GameServiceManager.Instance.SubmitScore(leaderboardID, score);
    }

    #endregion
}
