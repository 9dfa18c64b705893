/*
 * Shows a message box whose label text is picked from messageLabelTexts by the Types value's
 * index, so the array must list its texts in enum order, starting with NoAdsAvailable at 0.
 */
using UnityEngine;

public class MessageBoxController : MonoBehaviour
{
    public enum Types
    {
        NoAdsAvailable,
        VideoAdCancelled,
        ErrorWhilePlaying,
        InternetConnRequired,
    }

    public Types type;
    public UILabel label;
    public string[] messageLabelTexts;

    private void OnEnable()
    {
        AssignText();
    }

    private void AssignText()
    {
        label.text = messageLabelTexts[(int)type];
    }

    public void ShowMessageBox(Types typ)
    {
        // The text is set before the object is activated; activation then triggers OnEnable, which
        // assigns the same text again.
        type = typ;
        AssignText();
        gameObject.SetActive(true);
    }

}
