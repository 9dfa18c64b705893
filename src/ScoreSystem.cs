/*
 * Keeps the current score and a best score saved in PlayerPrefs under "highscore", and writes each
 * to its own label array. AddScore raises the current score, plays the attached audio and, when
 * the total strictly exceeds the best, updates, shows and saves the best at once. Disabling resets
 * the current score to zero and clears its labels. Instance finds the scene component or creates a
 * bare one.
 */
using UnityEngine;

internal sealed class ScoreSystem : MonoBehaviour
{
    #region Member Fields

    private static ScoreSystem instance;

    [SerializeField]
    private UILabel[] scoreLabels;

    [SerializeField]
    private UILabel[] highscoreLabels;

    #endregion
    #region Member Properties

    internal static ScoreSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(ScoreSystem)) as ScoreSystem;
                if (instance != null)
                    return instance;
                var gameobj = new GameObject("ScoreSystem");
                instance = gameobj.AddComponent<ScoreSystem>();
            }
            return instance;
        }
    }

    internal int CurrentScore { get; private set; }
    internal int HighScore { get; private set; }

    #endregion

    #region Unity Overrides

    private void Awake()
    {
        // The saved best is loaded before the labels are written, so they show the stored value
        // from the start.
        LoadHighScore();
        RefreshHighscoreLabels();
    }

    private void OnDisable()
    {
        ResetCurrentScore();
        RefreshScoreLabels();
    }

    #endregion

    #region Member Methods
    internal void AddScore(int amount)
    {
        CurrentScore = CurrentScore + amount;
        RefreshScoreLabels();
        // Needs an AudioSource on the same GameObject.
        audio.Play();

        // A tie does not rewrite the best. Example: with a best of 50, going from 45 to 55 sets
        // the best to 55 and saves it.
        if(!IsScoreHighscore())
            return;
        HighScore = CurrentScore;
        RefreshHighscoreLabels();
        SaveHighScore();
    }

    internal void ResetCurrentScore()
    {
        CurrentScore = 0;
    }
    private void SaveHighScore()
    {
        PlayerPrefs.SetInt("highscore", HighScore);
    }
    private void LoadHighScore()
    {
        HighScore = PlayerPrefs.GetInt("highscore", 0);
    }

    private bool IsScoreHighscore()
    {
        return CurrentScore > HighScore;
    }

    private void RefreshScoreLabels()
    {
        foreach (UILabel label in scoreLabels)
        {
            label.text = CurrentScore.ToString();
        }
    }
    private void RefreshHighscoreLabels()
    {
        foreach (UILabel label in highscoreLabels)
        {
            label.text = HighScore.ToString();
        }
    }

    #endregion
}
