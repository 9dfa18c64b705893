/*
 * Connects the game to the in-app purchase plugin. Awake initializes the plugin's manager, and
 * handlers for billing connection, purchase and restore results stay attached while this component
 * is enabled. PurchaseRemoveAds starts a purchase of the remove-ads product, and a successful one
 * hides the buttons assigned to this component.
 */
using UnityEngine;


sealed class IAPManager : MonoBehaviour
{
    private static IAPManager instance;

    /// <summary>
    /// Product identifier shared with ButtonMethods, which checks it on Awake to hide its own
    /// remove-ads buttons.
    /// </summary>
    internal const string skuRemoveAds = "remove_ads";

    public UIButton[] removeAdsButtons;


    #region Properties
    
    internal static IAPManager Instance
    {
        get
        {
            if (instance != null)
                return instance;


            instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;

            if (instance != null)
                return instance;


            var container = new GameObject("IAPManager");
            instance = container.AddComponent<IAPManager>();

            return instance;
        }
    }

    #endregion


    private void OnBillingConnectFinished(UM_BillingConnectionResult result)
    {
        Debug.Log(result.message);
    }

    
    private void OnPurchaseFlowFinished(UM_PurchaseResult result)
    {
        // On failure, only the product id is logged and no buttons change.
        if (!result.isSuccess)
        {
            Debug.LogError("IN APP PURCHASE FAILED: " + result.product.id);
            return;
        }

        // Only the remove-ads product has an effect here; other successful products are ignored.
        if (result.product.id == skuRemoveAds)
        {
            // purchase success
            foreach (var button in removeAdsButtons)
            {
                button.gameObject.SetActive(false);
            }
        }
    }

    private void OnPurchasesRestoreFinished(UM_BaseResult result)
    {
        // restore complete
    }


    private void Awake()
    {
        SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
    }

    private void OnEnable()
    {
        ToggleEvents(true);
    }

    private void OnDisable()
    {
        ToggleEvents(false);
    }


    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps the static plugin events from
    /// calling into this component while it is disabled.
    /// </summary>
    private void ToggleEvents(bool toggle)
    {
        if (toggle)
        {
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinished;
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinished;
            UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction += OnPurchasesRestoreFinished;
            return;
        }

        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinished;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinished;
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction -= OnPurchasesRestoreFinished;
    }


    internal void PurchaseRemoveAds()
    {
        SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(skuRemoveAds);
    }
}
