/*
 * Remove-ads button: sends a click event and buys the remove-ads product, offering a restore
 * option on iPhone. It hides itself once that product is owned. Check runs at Start, on enable,
 * and on billing-loaded or product-awarded events.
 */
using GoogleAnalytics;
using Welrinor;
using UnityEngine;

public class ShowAdButton : WelrinorButtonInteractable
{
    private const string BUY_TEXT = "Buy";
    private const string RESTORE_TEXT = "Restore";

    public bool showRestoreIos = true;

    protected override void OnClick()
    {
        Client.SendEventHit("Button","Clicked", "ShowAd", -1);

        // unity handles restore on android
        if (Application.platform == RuntimePlatform.IPhonePlayer && showRestoreIos)
        {
            // The same constants label the buttons and match the pressed one; any other close
            // result does nothing.
            WelrinorDialog.Instance.Show("Remove Ads", string.Empty, new[] {BUY_TEXT, RESTORE_TEXT})
                .Closed += delegate(string button)
                {
                    if (button == BUY_TEXT)
                    {
                        BuyNoAds();
                    }
                    else if (button == RESTORE_TEXT)
                    {
                        UM_InAppPurchaseManager.instance.RestorePurchases();
                    }
                };

        }
        else
        {
            BuyNoAds();
        }
    }

    private void BuyNoAds()
    {
        BillingManager.Instance.Purchase("bollywoodslots.removeads");
    }

    void Start()
    {
        BillingManager.BillingLoaded += Check;
        BillingManager.ProductAwarded += Check;

        Check();
    }

    void OnDestroy()
    {
        BillingManager.BillingLoaded -= Check;
        BillingManager.ProductAwarded -= Check;
    }

    /// <summary>
    /// Hides the base OnEnable, so the explicit base.OnEnable call must stay.
    /// </summary>
    new void OnEnable()
    {
        base.OnEnable();
        Check();   
    }

    void Check()
    {
        // Unity's overloaded comparison makes this != null false for a destroyed component.
        if (UM_InAppPurchaseManager.instance.IsProductPurchased("bollywoodslots.removeads") && this != null && gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }
}
