/*
 * Runs one cup through a cycle driven by the tags of trigger colliders it meets. An "emptycup" tag
 * marks the cup empty and opens its ball trigger. A ball entering clears the empty flag, scores
 * and takes the cup's color. A "checkempty" tag fades the score label and, if no ball arrived,
 * drops the cup and marks it lost. A per-color tally of points caught during the cycle is shown as
 * a colored label and cleared when the fade ends. Setting a non-yellow type fades the sprite to
 * that color over half a second and plays a sound.
 */
using System.Text;
using UnityEngine;
using System.Collections;


sealed class CupBehaviour : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private SpriteRenderer cupRenderer;

    [SerializeField]
    private BallBehaviour.ColorTypes cupType;

    [SerializeField]
    private EdgeCollider2D cupBallTrigger;

    [SerializeField]
    private AudioSource cupChangeColorAudioSource;

    [SerializeField]
    private AudioSource cupLostAudioSource;

    [SerializeField]
    private UILabel scoreLabel;

    #endregion


    /// <summary>
    /// Seven slots, one per ColorTypes value in declaration order, each holding the points caught
    /// for that color this cycle.
    /// </summary>
    private int[] cupScores;
    /// <summary>
    /// Kept so a new fade can stop one that is still running.
    /// </summary>
    private IEnumerator alphaLerpCoroutine;


    #region Properties

    internal bool IsEmpty
    {
        get;
        set;
    }
    
    internal bool IsLost
    {
        get;
        set;
    }

    internal Vector3 InitialPosition
    {
        get;
        private set;
    }


    internal SpriteRenderer CupRenderer
    {
        get
        {
            return cupRenderer;
        }
    }


    internal BallBehaviour.ColorTypes CupType
    {
        get
        {
            return cupType;
        }

        private set
        {
            cupType = value;
        }
    }

    #endregion

        
    private void Awake()
    {
        SetInitialPosition();
        // Sized to match the seven color types.
        cupScores = new int[7];
    }

    
    private void SetInitialPosition()
    {
        InitialPosition = transform.position;
    }

    internal void InitializePosition()
    {
        transform.position =  InitialPosition;
    }


    internal void ToggleEmpty(bool toggle)
    {
        IsEmpty = toggle;
    }


    internal void SetCupTypeTo(BallBehaviour.ColorTypes type)
    {
        CupType = type;

        switch (type)
        {
            case BallBehaviour.ColorTypes.Yellow:
                // Yellow resets to white at once with no fade or sound; the other types fade from
                // the current color.
                CupRenderer.color = Color.white;
                break;
            case BallBehaviour.ColorTypes.Green:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(0, 255, 0, 255), 0.5f));
                break;
            case BallBehaviour.ColorTypes.Blue:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(0, 0, 255, 255), 0.5f));
                break;
            case BallBehaviour.ColorTypes.Purple:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(255, 0, 255, 255), 0.5f));
                break;
            case BallBehaviour.ColorTypes.Red:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(255, 0, 0, 255), 0.5f));
                CupRenderer.color = Color.red;
                break;
            case BallBehaviour.ColorTypes.Orange:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(255, 165, 0, 255), 0.5f));
                break;
            case BallBehaviour.ColorTypes.Black:
                StartCoroutine (ChangeColorInTime(CupRenderer, new Color32(0, 0, 0, 255), 0.5f));
                break;
        }

        if (CupType != BallBehaviour.ColorTypes.Yellow)
        {
            cupChangeColorAudioSource.Play();
        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // Lower-casing makes the tag match case-insensitive.
        string colTag = col.tag.ToLower();

        switch (colTag)
        {
            case "emptycup":
                HandleEmptyCupTrigger();
                break;
            case "checkempty":
                HandleCheckEmptyTrigger();
                break;
            case "ball":
                // Clearing IsEmpty here keeps the later check from marking the cup lost.
                ToggleEmpty(false);
                HandleBallTrigger(col.GetComponent<BallBehaviour>());
                break;
        }
    }


    private void HandleEmptyCupTrigger()
    {
        // Opens the cup to balls and assumes it is empty until one arrives.
        cupBallTrigger.enabled = true;
        ToggleEmpty(true);
    }

    private void HandleCheckEmptyTrigger()
    {
        // With the trigger closed, balls arriving after the check no longer score for this cycle.
        cupBallTrigger.enabled = false;

        if (alphaLerpCoroutine != null)
        {
            StopCoroutine(alphaLerpCoroutine);
        }
        // Fades the label from 1 to 0 over 1 second, then clears the label and the tallies.
        alphaLerpCoroutine = LerpScoreLabelAlpha(1f, 0f, 1f);
        StartCoroutine(alphaLerpCoroutine);

        if (!IsEmpty)
            return;


        // No ball arrived since the cup was marked empty, so it falls under physics and counts as
        // lost.
        ActivatePhysics();
        IsLost = true;
        
        cupLostAudioSource.Play();


        // The game ends here only when every cup is lost.
        if (!CupActivator.Instance.IsAnyCupsLeft())
        {
            GameStateManager.Instance.SetGameState(GameStateManager.GameStates.GameOver);
        }
    }

    private IEnumerator LerpScoreLabelAlpha(float from, float to, float duration)
    {
        // step is 1 / duration, so with a duration of 1 the value t reaches 1 after one second of
        // scaled time; Mathf.Lerp clamps t, so alpha lands exactly on the target.
        float step = (1f / duration);
        float t = 0f;
        // The loop ends once alpha reaches 0, after which the label and tallies are cleared.
        while (scoreLabel.alpha > 0) {
            scoreLabel.alpha = Mathf.Lerp(from, to, t);
            t += step * Time.deltaTime;
            yield return null;
        }
        InitializeScoreLabel();
        InitializeCupScores();
    }

    internal void InitializeScoreLabel()
    {
        scoreLabel.alpha = 0;
        scoreLabel.text = string.Empty;
    }

    internal void InitializeCupScores()
    {
        for (int i = 0; i < cupScores.Length; i++)
        {
            cupScores[i] = 0;
        }
    }


    private void HandleBallTrigger(BallBehaviour ballBehaviour)
    {
        // The global score uses the ball's color before it is recolored below, so the ball scores
        // the color it arrived with.
        ScoreSystem.Instance.AddScore(ballBehaviour.GetBallScore());
        AddCupScore(ballBehaviour.BallType);
        FormatAndShowCupScoreLabel();

        if (CupType == BallBehaviour.ColorTypes.Yellow)
            return;

        // Yellow cups leave the ball's color alone; the other types pass their color on.
        ballBehaviour.SetBallTypeTo(CupType);
    }
    
    private void AddCupScore(BallBehaviour.ColorTypes type)
    {
        // Each color adds its own score to its slot, so two green balls leave slot 1 at 4.
        switch (type)
        {
            case BallBehaviour.ColorTypes.Yellow:
                cupScores[0]++;
                break;
            case BallBehaviour.ColorTypes.Green:
                cupScores[1] += 2;
                break;
            case BallBehaviour.ColorTypes.Blue:
                cupScores[2] += 3;
                break;
            case BallBehaviour.ColorTypes.Purple:
                cupScores[3] += 4;
                break;
            case BallBehaviour.ColorTypes.Red:
                cupScores[4] += 5;
                break;
            case BallBehaviour.ColorTypes.Orange:
                cupScores[5] += 6;
                break;
            case BallBehaviour.ColorTypes.Black:
                cupScores[6] += 7;
                break;
        }
    }

    private void FormatAndShowCupScoreLabel()
    {
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < cupScores.Length; i++)
        {
            // Colors with no points are left out. Example: tallies of yellow 3 and red 5 give
            // "[FFFF00]+3[-] [FF0000]+5[-] ", where the bracketed hex sets the NGUI text color and
            // [-] ends it.
            if (cupScores[i] > 0)
            {
                string colorStr = string.Empty;
                switch (i)
                {
                    case 0:
                        colorStr = "[FFFF00]+"; // yellow
                        break;
                    case 1:
                        colorStr = "[00FF00]+"; // green
                        break;
                    case 2:
                        colorStr = "[0000FF]+"; // blue
                        break;
                    case 3:
                        colorStr = "[FF00FF]+"; // magenta
                        break;
                    case 4:
                        colorStr = "[FF0000]+"; // red
                        break;
                    case 5:
                        colorStr = "[FFA500]+"; // orange
                        break;
                    case 6:
                        colorStr = "[000000]+"; // black
                        break;
                }
                stringBuilder.Append(colorStr);
                stringBuilder.Append(cupScores[i]);
                stringBuilder.Append("[-] ");
            }
        }

        scoreLabel.text = stringBuilder.ToString();
        scoreLabel.alpha = 1;
    }


    private IEnumerator ChangeColorInTime(SpriteRenderer renderer, Color32 color, float duration)
    {
        // The fade starts from whatever color the sprite has now.
        Color startColor = renderer.color;
        float time = 0;
        // With a 0.5 s duration, step is 2, so time reaches 1 after half a second. Color32.Lerp
        // clamps at 1, which makes the sprite equal the target and ends the loop.
        float step = (1f / duration);

        while (renderer.color != color)
        {
            renderer.color = Color32.Lerp(startColor, color, time);
            time += step * Time.deltaTime;
            yield return null;
        }

        renderer.color = color;
    }

    internal void ActivatePhysics()
    {
        // Turning the animation off stops it from driving the transform once the body is dynamic.
        animation.enabled = false;
        rigidbody2D.isKinematic = false;

        // Integer Random.Range excludes its upper bound and returns 1 or 2, giving an even chance
        // of spinning at +50 or -50 degrees per second.
        int rotationalDir = Random.Range(1, 3) == 1 ? 1 : -1;
        rigidbody2D.angularVelocity = rotationalDir * 50f;
    }

    internal void DisablePhysics()
    {
        // Reverses ActivatePhysics: the animation drives the cup again and gravity no longer
        // applies.
        animation.enabled = true;
        rigidbody2D.isKinematic = true;
    }
}
