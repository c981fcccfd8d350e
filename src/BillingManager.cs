/*
 * Turns a store purchase into gold. Initialize subscribes to the billing plugin's Connected and
 * PurchaseFinished events and then connects, so it must run before Purchase for a reward to
 * arrive. A paid purchase adds the product's gold through CoinManager, counts one ITEMS_PURCHASED
 * event and raises ProductAwarded.
 */
using Welrinor;

public class BillingManager : WelrinorSingleton<BillingManager>
{
    public class Reward
    {
        public int Gold;
    }

    /// <summary>
    /// The empty default handlers let Invoke run when nothing has subscribed.
    /// </summary>
    public static System.Action BillingLoaded = delegate () { };
    public static System.Action ProductAwarded = delegate () { };

    public void Initialize()
    {
        UM_InAppPurchaseManager.instance.Connected += () => BillingLoaded.Invoke();
        UM_InAppPurchaseManager.instance.PurchaseFinished += OnPurchaseFinished;
        UM_InAppPurchaseManager.instance.Connect();
    }

    public void Purchase(string sku)
    {
        UM_InAppPurchaseManager.instance.Purchase(sku);
    }

    public Reward GetRewardNumber(string sku)
    {
        switch (sku)
        {
            case "bollywoodslots.gold.pile":
                return new Reward { Gold = 1000 };
            case "bollywoodslots.gold.bag":
                return new Reward { Gold = 5000 };
            case "bollywoodslots.gold.chest":
                return new Reward { Gold = 20000 };
            default:
                // An unknown sku is worth 0 gold, yet a paid purchase of it is still counted and
                // announced.
                return new Reward { Gold = 0 };
        }
    }

    private void OnPurchaseFinished(string sku, bool paid)
    {
        if (!paid)
        {
            WelrinorLog.Error(name + " : Purchase not paid: " + sku);
            return;
        }

        CoinManager.Instance.AddCoins(GetRewardNumber(sku).Gold);
        LocalAnalytics.Instance.logEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED);
        ProductAwarded.Invoke();
    }
}
