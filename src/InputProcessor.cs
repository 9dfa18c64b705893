/*
 * Decides whether the pointer counts as game input: the left mouse button must be held, the game
 * must be in the Game state, and the pointer must fall inside a rectangle given as fractions of
 * the screen. Pressing Escape quits the application.
 */
using UnityEngine;

sealed class InputProcessor : MonoBehaviour
{
    private static InputProcessor instance;


    #region Properties

    [SerializeField, Range(0f, 1f)]
    private float inputWidthMin;

    [SerializeField, Range(0f, 1f)]
    private float inputWidthMax;

    [SerializeField, Range(0f, 1f)]
    private float inputHeightMin;

    [SerializeField, Range(0f, 1f)]
    private float inputHeightMax;


    internal static InputProcessor Instance
    {
        get
        {
            if (instance != null)
                return instance;


            instance = FindObjectOfType(typeof(InputProcessor)) as InputProcessor;

            if (instance != null)
                return instance;


            var container = new GameObject("InputProcessor");
            instance = container.AddComponent<InputProcessor>();

            return instance;
        }
    }

    #endregion


    internal bool IsAnyGameInput()
    {
        // Converts pixels to fractions of the screen, so x 540 on a 1080-wide screen gives 0.5.
        var mousePosRatio = new Vector2(Input.mousePosition.x / Screen.width,
                                        Input.mousePosition.y / Screen.height);

        // Bounds are exclusive: with a width range of 0.1 to 0.9, a value of exactly 0.1 is
        // rejected.
        bool isWithinTouchArea = (mousePosRatio.x > inputWidthMin && mousePosRatio.x < inputWidthMax &&
                                  mousePosRatio.y > inputHeightMin && mousePosRatio.y < inputHeightMax);

        return GameStateManager.Instance.CurrentGameState == GameStateManager.GameStates.Game &&
                     Input.GetMouseButton(0) &&
                     isWithinTouchArea;

    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
