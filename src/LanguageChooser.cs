/*
 * Sets the localization language once, when the component wakes, from the device's system
 * language: Turkish and Russian map to their own names and every other language falls back to
 * English.
 */
using UnityEngine;

internal sealed class LanguageChooser : MonoBehaviour
{
    private void Awake()
    {
        ChooseOSLanguage();
    }

    private void ChooseOSLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Turkish:
                Localization.language = "Turkish";
                break;
            case SystemLanguage.Russian:
                Localization.language = "Russian";
                break;
            default:
                Localization.language = "English";
                break;
        }
    }
}
