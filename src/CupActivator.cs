/*
 * Brings a fixed list of cups into play one at a time. The first comes on the first unpaused,
 * generating frame, then one more each time the level-scaled interval passes, until every cup is
 * active. The list is reordered as cups activate, so inactive cups stay at the front. Disabling
 * this component sends every cup back to its yellow, kinematic, hidden start and re-arms
 * generation. It also answers whole-set questions, such as whether any cup is not lost, and
 * applies label, score and physics changes to all cups.
 */
using UnityEngine;
using System.Collections.Generic;


sealed class CupActivator : MonoBehaviour
{
    /// <summary>
    /// Cached by Instance, which falls back to a scene search and then to creating a new object
    /// that holds the component.
    /// </summary>
    private static CupActivator instance;
    

    #region Serialized Fields
    
    [SerializeField]
    private float cupActivationInterval;

    [SerializeField]
    private List<GameObject> cups;

    #endregion


    private bool isPaused;
    /// <summary>
    /// Starts true; cleared once all cups are active and set again by Reset.
    /// </summary>
    private bool isGenerating = true;

    
    private float lastCupActivationTime;
    /// <summary>
    /// Counts activations since the last reset; a count of 0 makes the next check fire at once.
    /// </summary>
    private int activatedCupCount;

        
    #region Properties
        
    internal static CupActivator Instance
    {
        get
        {
            if (instance != null)
                return instance;


            instance = FindObjectOfType(typeof(CupActivator)) as CupActivator;

            if (instance != null)
                return instance;


            var container = new GameObject("CupActivator");
            instance = container.AddComponent<CupActivator>();

            return instance;
        }
    }


    internal float CupActivationInterval
    {
        get
        {
            // Scaled by LevelManager's ratio on every read: a base of 4 with a ratio of 0.5 gives
            // 2 seconds between cups.
            return cupActivationInterval * LevelManager.Instance.GetLevelSpeedToInitialRatio();
        }
        set
        {
            cupActivationInterval = value;
        }
    }

    internal List<GameObject> Cups
    {
        get
        {
            return cups;
        }
        set
        {
            cups = value;
        }
    }
    
    internal bool IsGenerating
    {
        get
        {
            return isGenerating;
        }
        set
        {
            isGenerating = value;
        }
    }

    #endregion


    private void Awake()
    {
        InitializeAllCupScoreLabels();
    }

    private void Update()
    {
        if (isPaused)
            return;

        UpdateCupActivation();
    }

    private void OnDisable()
    {
        // Disabling the component, as GameStateManager does for menu and restart, puts all cups
        // back to their starting state.
        Reset();
    }


    private void UpdateCupActivation()
    {
        if (!IsGenerating)
            return;

        if (!IsActivationTime())
            return;

        ActivateNextCup();
        ResetActivationTimer();
    }

    private bool IsActivationTime()
    {
        if (activatedCupCount == 0)
            return true;


        // Example: a last activation at 10 s with a 2 s interval fires on the first frame after 12
        // s.
        return Time.time > lastCupActivationTime + CupActivationInterval;
    }

    private void ResetActivationTimer()
    {
        lastCupActivationTime = Time.time;
    }


    private void Reset()
    {
        StopAnimationOfAllCups();
        DisableAllCups();
        IsGenerating = true;
    }

    private GameObject GetNextCup()
    {
        // Returns the first inactive cup in list order, or null when all are active.
        foreach (GameObject cup in Cups)
        {
            if (!cup.activeSelf)
            {
                return cup;
            }
        }
        return null;
    }

    internal CupBehaviour GetFirstYellowEmptyCup()
    {
        // Scans in list order and returns the first active cup whose type is Yellow, or null if
        // there is none.
        foreach (GameObject obj in Cups)
        {
            if (!obj.activeSelf)
                continue;
            
            CupBehaviour cupBehaviour = obj.GetComponent<CupBehaviour>();

            if (cupBehaviour.CupType == BallBehaviour.ColorTypes.Yellow)
            {
                return cupBehaviour;
            }
        }
        return null;
    }

    private void ActivateNextCup()
    {
        GameObject cup = GetNextCup();

        if (!cup)
            return;

        cup.SetActive(true);
        // Moving the activated cup to the end keeps inactive cups ahead of it, so GetNextCup finds
        // them first, and active cups stay in activation order.
        PutListItemToLast(Cups, cup);

        ResetActivationTimer();
        activatedCupCount++;

        

        // With 5 cups, the fifth activation stops generation until Reset.
        if (activatedCupCount == Cups.Count)
        {
            IsGenerating = false;
        }
    }

    private void DisableAllCups()
    {
        foreach (GameObject cup in Cups)
        {
            CupBehaviour cupBehaviour = cup.GetComponent<CupBehaviour>();
            cupBehaviour.InitializePosition();
            cupBehaviour.SetCupTypeTo(BallBehaviour.ColorTypes.Yellow);
            cupBehaviour.DisablePhysics();
            cupBehaviour.IsLost = false;
            cupBehaviour.InitializeScoreLabel();
            // Each cup returns to its start position and white tint, turns kinematic with its
            // animation on, is marked not lost and has its label and tallies cleared before being
            // hidden.
            cupBehaviour.InitializeCupScores();

            cup.SetActive(false);
        }
        activatedCupCount = 0;
    }

    private void StopAnimationOfAllCups()
    {
        foreach (GameObject cup in Cups)
        {
            cup.animation.Stop();
        }
    }

    internal void ActivateAllCupPhysics()
    {
        foreach (GameObject cup in Cups)
        {
            cup.GetComponent<CupBehaviour>().ActivatePhysics();
        }
    }
    
    /// <summary>
    /// Does nothing if the item is absent.
    /// </summary>
    private void PutListItemToLast<T> (List<T> list, T item)
    {
        if (list.Contains(item)) {
            list.Remove(item);
            list.Add(item);
        }
    }

    internal void Pause(bool toggle)
    {
        isPaused = toggle;
    }

    internal bool IsAnyCupsLeft()
    {
        foreach (GameObject cup in Cups)
        {
            // True as soon as one cup is not marked lost; an empty list gives false.
            if (!cup.GetComponent<CupBehaviour>().IsLost)
                return true;
        }
        return false;
    }

    internal void InitializeAllCupScoreLabels()
    {
        foreach (GameObject cup in Cups)
        {
            cup.GetComponent<CupBehaviour>().InitializeScoreLabel();
        }
    }

    internal void InitializeAllCupScores()
    {
        foreach (GameObject cup in Cups)
        {
            cup.GetComponent<CupBehaviour>().InitializeCupScores();
        }
    }
}
