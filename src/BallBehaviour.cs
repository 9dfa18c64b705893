/*
 * Drives one pooled ball. Its color type sets both its sprite tint and its score value. The ball
 * is parked kinematic at a spawn point until Activate hands it to physics, and it is disabled once
 * it drops below the camera view. Initialize (either overload) must come before Activate, and
 * IsInitialized reads true between the two calls. When a ball leaves view it lowers
 * BallActivator's active-ball count and, if AnyBallsLeft then reports none, switches the game to
 * GameOver.
 */
using UnityEngine;


sealed class BallBehaviour : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private SpriteRenderer ballRenderer;

    [SerializeField]
    private ColorTypes ballType;

    /// <summary>
    /// Compared against the squared relative collision speed, so a value of 4 means only impacts
    /// faster than 2 units per second make a sound.
    /// </summary>
    [SerializeField]
    private float collisionSoundSqrMagnitude;

    [SerializeField]
    private bool isInitialized;

    #endregion


    /// <summary>
    /// With 5, the view check runs only on frames whose count is a multiple of 5, one frame in
    /// five.
    /// </summary>
    private const int visibilityCheckFrameInterval = 5;


    private Color colorYellow;
    private Color colorOrange;


    #region Properties

    /// <summary>
    /// Spawn point read from the transform in Awake; the no-argument Initialize moves the ball back
    /// here.
    /// </summary>
    internal Vector3 InitialPosition
    {
        get;
        private set;
    }

    internal SpriteRenderer BallRenderer
    {
        get
        {
            return ballRenderer;
        }
    }

    internal float CollisionSoundSqrMagnitude
    {
        get
        {
            return collisionSoundSqrMagnitude;
        }
        set
        {
            collisionSoundSqrMagnitude = value;
        }
    }


    internal ColorTypes BallType
    {
        get
        {
            return ballType;
        }
        private set
        {
            ballType = value;
        }
    }

    internal bool IsInitialized
    {
        get
        {
            return isInitialized;
        }
        set
        {
            isInitialized = value;
        }
    }

    #endregion



    private void Awake()
    {
        RegisterInitialPosition();
        // Cached once so SetBallTypeTo can reuse them on every call instead of building new
        // colors.
        colorYellow = new Color32(255, 255, 0, 255);
        colorOrange = new Color32(255, 165, 0, 255);
    }

    private void Update()
    {
        DisableOnBecameInvisible();
    }


    private void RegisterInitialPosition()
    {
        InitialPosition = transform.position;
    }


    internal void Initialize()
    {
        InitializePosition();
        // Kept kinematic so gravity and collisions leave the ball in place until Activate.
        TogglePhysics(false);
        SetBallTypeTo(ColorTypes.Yellow);
        gameObject.SetActive(true);
        IsInitialized = true;
    }

    internal void Initialize(Vector3 pos)
    {
        InitializePosition(pos);
        TogglePhysics(false);
        SetBallTypeTo(ColorTypes.Yellow);
        gameObject.SetActive(true);
        IsInitialized = true;
    }

    /// <summary>
    /// Hands the ball to physics; from here IsInitialized reads false, marking it as in play.
    /// </summary>
    internal void Activate()
    {
        TogglePhysics(true);
        IsInitialized = false;
    }


    internal void Disable()
    {
        gameObject.SetActive(false);
    }


    private void InitializePosition()
    {
        transform.position =  InitialPosition;
    }

    private void InitializePosition(Vector3 pos)
    {
        transform.position = pos;
    }


    private void TogglePhysics(bool toggle)
    {
        // A toggle of true makes the body dynamic; false makes it kinematic.
        rigidbody2D.isKinematic = !toggle;
    }


    private bool IsVisibilityCheckTime()
    {
        // Example: at frame 35 the remainder is 0 and the check runs; at frame 36 it is skipped.
        return Time.frameCount % visibilityCheckFrameInterval == 0;
    }

    private bool IsVisible()
    {
        // Only the vertical viewport coordinate is tested. A y at or below 0 means under the
        // bottom edge, while a ball off the left, right or top still counts as visible.
        return Camera.main.WorldToViewportPoint(transform.position).y > 0;
    }

    private void DisableOnBecameInvisible()
    {
        if (!IsVisibilityCheckTime())
            return;

        if (IsVisible())
            return;

        Disable();
        // The shared counter is lowered before AnyBallsLeft is asked, so the call sees the updated
        // count.
        BallActivator.Instance.CurrentActiveBalls--;

        if (!BallActivator.Instance.AnyBallsLeft())
        {
            GameStateManager.Instance.SetGameState(GameStateManager.GameStates.GameOver);
        }
    }


    #region Ball Type

    /// <summary>
    /// Order matters: GetBallScore gives each type its position plus one, and CupBehaviour indexes
    /// its tally array in the same order.
    /// </summary>
    internal enum ColorTypes
    {
        Yellow,
        Green,
        Blue,
        Purple,
        Red,
        Orange,
        Black
    }
    

    internal void SetBallTypeTo(ColorTypes type)
    {
        BallType = type;

        // A value not listed here leaves the tint unchanged while BallType still updates.
        switch (type)
        {
            case ColorTypes.Yellow:
                BallRenderer.color = colorYellow;
                break;
            case ColorTypes.Green:
                BallRenderer.color = Color.green;
                break;
            case ColorTypes.Blue:
                BallRenderer.color = Color.blue;
                break;
            case ColorTypes.Purple:
                BallRenderer.color = Color.magenta;
                break;
            case ColorTypes.Red:
                BallRenderer.color = Color.red;
                break;
            case ColorTypes.Orange:
                BallRenderer.color = colorOrange;
                break;
            case ColorTypes.Black:
                BallRenderer.color = Color.black;
                break;
        }

    }

    #endregion


    /// <summary>
    /// Points grow with the type's place in the enum, from Yellow at 1 to Black at 7; an undefined
    /// value scores 0.
    /// </summary>
    internal int GetBallScore()
    {
        switch (BallType)
        {
            case ColorTypes.Yellow:
                return 1;
            case ColorTypes.Green:
                return 2;
            case ColorTypes.Blue:
                return 3;
            case ColorTypes.Purple:
                return 4;
            case ColorTypes.Red:
                return 5;
            case ColorTypes.Orange:
                return 6;
            case ColorTypes.Black:
                return 7;
            default:
                return 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.relativeVelocity.sqrMagnitude > CollisionSoundSqrMagnitude)
        {
            PlayCollisionSound();
        }
    }

    private void PlayCollisionSound()
    {
        // Float Random.Range picks a pitch between 0.8 and 1, so repeated impacts don't sound
        // identical.
        audio.pitch = Random.Range(0.8f, 1f);
        audio.Play();
    }
}
