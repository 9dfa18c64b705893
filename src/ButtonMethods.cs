/*
 * Public handlers for UI buttons, each forwarding a press to a game-state change, a purchase, an
 * ad, the leaderboard or an external web page. On Awake, the remove-ads buttons listed here are
 * hidden if the remove-ads product is already recorded as purchased.
 */
using UnityEngine;


sealed class ButtonMethods : MonoBehaviour
{
    public UIButton[] removeAdsButtons;


    private void Awake()
    {
        ToggleRemoveAdsButtons();
    }

    private void OnEnable()
    {
        // Each time this object becomes active, it asks LevelManager to re-localize.
        LevelManager.Instance.OnLocalize();
    }


    private void ToggleRemoveAdsButtons()
    {
        // Buttons are hidden only when the purchase manager reports the product as bought; hiding
        // after a purchase made during play is done by IAPManager.
        if (!SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(IAPManager.skuRemoveAds))
            return;

        foreach (var button in removeAdsButtons)
        {
            button.gameObject.SetActive(false);
        }
    }


    public void ButtonMenu()
    {
        GameStateManager.Instance.SetGameState(GameStateManager.GameStates.Menu);
    }

    public void ButtonGame()
    {
        GameStateManager.Instance.SetGameState(GameStateManager.GameStates.Game);
        // The state is switched first, then the timescale lerp starts from GameStateManager, which
        // keeps the coroutine so Pause can stop it.
        GameStateManager.Instance.LerpPlayTimescale();
    }

    public void ButtonPause()
    {
        GameStateManager.Instance.SetGameState(GameStateManager.GameStates.Pause);
        LevelManager.Instance.OnLocalize();
    }

    public void ButtonContinue()
    {
        GameStateManager.Instance.SetGameState(GameStateManager.GameStates.Continue);
    }

    public void ButtonRestart()
    {
        GameStateManager.Instance.SetGameState(GameStateManager.GameStates.Restart);
        // Restart goes through SetToRestart, which itself ends in the Game state, before the
        // timescale lerp starts.
        GameStateManager.Instance.LerpPlayTimescale();
    }


    public void ButtonLeaderboards()
    {
        PlayGameServicesManager.ShowLeaderboards();
    }


    public void ButtonRemoveAds()
    {
        IAPManager.Instance.PurchaseRemoveAds();
    }

    public void ButtonRewardedAd()
    {
        AdsManager.Instance.DisplayRewardedVideo();
    }


    public void ButtonFacebook()
    {
        Application.OpenURL("http://www.facebook.com/examplestudio");
    }

    public void ButtonTwitter()
    {
        Application.OpenURL("http://www.twitter.com/ExampleStudio");
    }

    public void ButtonWebsite()
    {
        Application.OpenURL("http://www.studio.example");
    }
}
