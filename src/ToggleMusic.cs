/*
 * Two-toggle music switch. OnEnable restores both toggles and the background color from a static
 * flag, and ToggleValue reads the on toggle to mute or unmute the music source and store that
 * flag.
 */
using UnityEngine;

internal sealed class ToggleMusic : MonoBehaviour
{
    [SerializeField]
    private UIToggle onToggleButton;

    [SerializeField]
    private UIToggle offToggleButton;

    [SerializeField]
    private AudioSource musicAudioSource;

    [SerializeField]
    private UISprite toggleBackgroundSprite;

    [SerializeField]
    private UISprite disabledSprite;

    [SerializeField]
    private Color onColor;

    [SerializeField]
    private Color offColor;

    /// <summary>
    /// Static, so the choice is shared by all instances and survives scene reloads within a
    /// session.
    /// </summary>
    private static bool isMusicOn = true;
    
    private void OnEnable()
    {
        onToggleButton.value = isMusicOn;
        offToggleButton.value = !isMusicOn;

        toggleBackgroundSprite.color = onToggleButton.value ? onColor : offColor;
    }

    public void ToggleValue()
    {
        if (onToggleButton.value)
        {
            toggleBackgroundSprite.color = onColor;
            musicAudioSource.mute = false;
        }
        else
        {
            toggleBackgroundSprite.color = offColor;
            musicAudioSource.mute = true;
        }
        isMusicOn = onToggleButton.value;
    }
}
