/*
 * Shows purchase dialogs for in-app products. AddGoldDialog picks a gold SKU and hands it to
 * BuyItem. BuyItem first passes through ShowEnableBilling, then builds the dialog's title, text,
 * button label and icon from the SKU lookups below. It calls BillingManager.Purchase only when the
 * buy button is pressed. Game time is paused while a dialog is open and resumed in the dialog's
 * Closed handler, pairing each StopTime with one StartTime through TimeScalor.
 */
using System;
using Welrinor;
using UnityEngine;

public class BuyDialog : WelrinorSingletonSafe<BuyDialog>
{
    public Sprite goldPile;
    public Sprite goldBag;
    public Sprite goldChest;
    public Sprite showAd;

    /// <summary>
    /// Returns true when purchasing is unavailable, after showing an enable-billing prompt, so
    /// callers abort. This prompt pauses time whatever stopTime the caller passed.
    /// </summary>
    public bool ShowEnableBilling(CanvasGroup parent = null)
    {
        if (!UM_InAppPurchaseManager.instance.IsPurchasingAvailable)
        {
            TimeScalor.Instance.StopTime();
            WelrinorDialog.Instance.Show("Please enable In App Purchase", "Enable Billing", null, true, null, true, parent).Closed +=
                delegate(string buttonText)
                {
                    TimeScalor.Instance.StartTime();
                };
            return true;
        }

        return false;
    }

    public void BuyItem(string itemSku, string title = null, bool skipDialog = false, CanvasGroup parent = null, bool stopTime = true)
    {
        if (ShowEnableBilling(parent))
        {
            return;
        }

        // A SKU the purchase manager does not know is logged, and the method returns before time
        // is paused.
        UM_InAppProduct item = UM_InAppPurchaseManager.instance.GetProductById(itemSku);

        if (item == null)
        {
            WelrinorLog.Error(name + " : Invalid sku:" + itemSku);
            return;
        }

        if (string.IsNullOrEmpty(title))
        {
            title = GetItemTitle(itemSku);
        }

        string message = GetItemDescription(itemSku);
        
        string price = item.LocalizedPrice;
        // The label is picked at random from five choices, one being the localized price. The same
        // string is later compared with the pressed button.
        var buyText = WelrinorRandom.pickRandom(new string[] { "BUY", "YES", "Buy", "Yes", price });

        if (stopTime)
        {
            TimeScalor.Instance.StopTime();
        }

        // The icon lookup uses the product's own id, not the SKU argument.
        WelrinorDialog.Instance.Show(message, title, new string[] { buyText }, true, GetItemIcon(item.id), true, parent).Closed += delegate(string buttonText)
        {
            // Closing without pressing the buy button, with an empty or null label, only resumes
            // time.
            if (!string.IsNullOrEmpty(buttonText) && buttonText.Equals(buyText))
            {
                BillingManager.Instance.Purchase(item.id);
            }

            // Resumes only when this call paused time, which keeps TimeScalor's stack balanced.
            if (stopTime)
            {
                TimeScalor.Instance.StartTime();
            }
        };
    }

    public void AddGoldDialog(bool canSkipDialog = true, string title = null, CanvasGroup parent = null, bool stopTime = true)
    {
        bool skipDialog;

        // Players with at most three recorded purchases get a random pick between chest and bag;
        // everyone else is offered the chest. skipDialog is true only after more than ten app
        // sessions and when canSkipDialog allows it.
        if (LocalAnalytics.Instance.getEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED).value <= 3)
        {
            skipDialog = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
            BuyItem(WelrinorRandom.getRandomBool() ? "bollywoodslots.gold.chest" : "bollywoodslots.gold.bag", title, skipDialog, parent, stopTime);
        }
        else
        {
            skipDialog = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
            BuyItem("bollywoodslots.gold.chest", title, skipDialog, parent, stopTime);
        }


    }

    /// <summary>
    /// Unknown SKUs give null, so the dialog shows no icon.
    /// </summary>
    private Sprite GetItemIcon(string sku)
    {
        switch (sku)
        {
            case "bollywoodslots.gold.pile":
                return goldPile;
            case "bollywoodslots.gold.bag":
                return goldBag;
            case "bollywoodslots.gold.chest":
                return goldChest;
            case "bollywoodslots.removeads":
                return showAd;

            default:
                return null;
        }
    }

    public string GetItemTitle(string sku)
    {
        switch (sku)
        {
            case "bollywoodslots.gold.pile":
            case "bollywoodslots.gold.bag":
            case "bollywoodslots.gold.chest":
                return "Gold";

            case "bollywoodslots.removeads":
                return "No Ads";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Gold amounts come from BillingManager's reward data, so a chest rewarding 5000 gold reads
    /// "Get Chest full of 5000 gold". Unknown SKUs give an empty string.
    /// </summary>
    public string GetItemDescription(string sku)
    {
        var rewardNumber = BillingManager.Instance.GetRewardNumber(sku);

        switch (sku)
        {
            case "bollywoodslots.gold.pile":
                return string.Format("Get Pile of {0} gold", rewardNumber.Gold);
            case "bollywoodslots.gold.bag":
                return string.Format("Get Bag full of {0} gold", rewardNumber.Gold);
            case "bollywoodslots.gold.chest":
                return string.Format("Get Chest full of {0} gold", rewardNumber.Gold);
            case "bollywoodslots.removeads":
                return "Remove Ads Forever";
            default:
                return string.Empty;
        }
    }
}
