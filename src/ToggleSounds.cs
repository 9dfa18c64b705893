/*
 * Two-toggle sound switch that mutes or unmutes every collected AudioSource except the music
 * source, which is left to its own control. A static flag restores the toggles and the background
 * color on enable.
 */
using UnityEngine;

internal sealed class ToggleSounds : MonoBehaviour
{
    [SerializeField]
    private UIToggle onToggleButton;

    [SerializeField]
    private UIToggle offToggleButton;

	[SerializeField]
	private UISprite toggleBackgroundSprite;

    [SerializeField]
    private Color onColor;

    [SerializeField]
    private Color offColor;

    [SerializeField]
    private AudioSource musicAudioSource;

    private AudioSource[] allAudioSources;

    /// <summary>
    /// Static, so all instances share it and the toggle state persists across reloads.
    /// </summary>
    private static bool isSoundOn = true;
    
    private void Awake()
    {
        PopulateAudioArray();   
    }

    private void OnEnable()
    {
        onToggleButton.value = isSoundOn;
        offToggleButton.value = !isSoundOn;

        toggleBackgroundSprite.color = onToggleButton.value ? onColor : offColor;
    }

    private void PopulateAudioArray()
    {
        // Collected once in Awake; Resources.FindObjectsOfTypeAll also returns inactive objects
        // and loaded assets, while sources created later are not in the array.
        allAudioSources = Resources.FindObjectsOfTypeAll<AudioSource>();
    }

    public void ToggleValue()
    {
        if (onToggleButton.value)
        {
            toggleBackgroundSprite.color = onColor;
            EnableAllAudio();
        }
        else
        {
            toggleBackgroundSprite.color = offColor;
            DisableAllAudio();
        }
        isSoundOn = onToggleButton.value;
    }

    private void DisableAllAudio()
    {
        foreach (AudioSource audioSource in allAudioSources)
        {
            // The music source is skipped, so this toggle never changes whether music is muted.
            if(audioSource == musicAudioSource)
                continue;
            audioSource.mute = true;
        }
    }
    private void EnableAllAudio()
    {
        foreach (AudioSource audioSource in allAudioSources)
        {
            if (audioSource == musicAudioSource)
                continue;
            audioSource.mute = false;
        }
    }
}
