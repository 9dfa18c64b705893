// Stand-in for the ads, billing and leaderboard plug-in's billing (UM_InAppPurchaseManager): no
// store is reached and nothing can be bought. Every product is unpaid and a purchase fails, unless
// a test's own call has marked the product paid.
using System;
using System.Collections.Generic;

public sealed class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public static Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
    public static Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public static Action<UM_BaseResult> OnPurchasesRestoreFinishedAction;

    private static readonly HashSet<string> paidProducts = new HashSet<string>();

    /// <summary>
    /// For tests only: nothing in the game, the start or a setting calls it.
    /// </summary>
    internal static void MarkPaidForTest(string productId, bool paid)
    {
        if (paid)
            paidProducts.Add(productId);
        else
            paidProducts.Remove(productId);
    }

    public void Init()
    {
        AnswerLater(() =>
        {
            if (OnBillingConnectFinishedAction != null)
                OnBillingConnectFinishedAction(new UM_BillingConnectionResult { message = "Billing connected (stand-in: no store)" });
        });
    }

    public bool IsProductPurchased(string productId)
    {
        return paidProducts.Contains(productId);
    }

    public void Purchase(string productId)
    {
        var result = new UM_PurchaseResult
        {
            isSuccess = IsProductPurchased(productId),
            product = new UM_InAppProduct { id = productId }
        };
        AnswerLater(() =>
        {
            if (OnPurchaseFlowFinishedAction != null)
                OnPurchaseFlowFinishedAction(result);
        });
    }
}
