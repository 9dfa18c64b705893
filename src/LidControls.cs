/*
 * Each frame, shows the open lid object while InputProcessor reports any game input, and the
 * closed lid object otherwise. Instance finds the component in the scene or adds it to a new
 * GameObject.
 */
using UnityEngine;

internal sealed class LidControls : MonoBehaviour
{
    #region Member Fields

    private static LidControls instance;

    [SerializeField]
    private GameObject lidOpenGo;

    [SerializeField]
    private GameObject lidClosedGo;

    #endregion
    #region Member Properties

    internal static LidControls Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LidControls)) as LidControls;
                if (instance != null)
                    return instance;
                var gameobj = new GameObject("LidControls");
                instance = gameobj.AddComponent<LidControls>();
            }
            return instance;
        }
    }
    internal GameObject LidOpenGo
    {
        get { return lidOpenGo; }
        set { lidOpenGo = value; }
    }

    internal GameObject LidClosedGo
    {
        get { return lidClosedGo; }
        set { lidClosedGo = value; }
    }

    #endregion

    #region Unity Overrides

    private void Update()
    {
        UpdateLidInput();
    }

    #endregion

    #region Member Methods

    private void UpdateLidInput()
    {
        SwitchLidTo(InputProcessor.Instance.IsAnyGameInput());
    }

    internal void SwitchLidTo(bool isLidOpen)
    {
        // Exactly one of the two objects is active after each call; both fields must be assigned.
        LidOpenGo.SetActive(isLidOpen);
        LidClosedGo.SetActive(!isLidOpen);
    }

    #endregion
}
