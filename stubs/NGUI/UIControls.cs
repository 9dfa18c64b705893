// Replacement for the NGUI library's UIPanel, UIButton, UIToggle and UILocalize: plain components
// with the members the scripts use. The host taps the buttons and toggles.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

/// <summary>
/// Names the Localization key of the label on the same object.
/// </summary>
public class UILocalize : MonoBehaviour
{
    public string key;
}
