// Stand-in for the mobile billing plug-in: it answers unpaid; only a test may set it to take payment.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
    public string id;
    public string LocalizedPrice;
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();

    internal bool takesPayment;
    private readonly HashSet<string> purchased = new HashSet<string>();
    private readonly UM_InAppProduct[] catalogue =
    {
        new UM_InAppProduct { id = "bollywoodslots.gold.pile", LocalizedPrice = "$0.99" },
        new UM_InAppProduct { id = "bollywoodslots.gold.bag", LocalizedPrice = "$2.99" },
        new UM_InAppProduct { id = "bollywoodslots.gold.chest", LocalizedPrice = "$9.99" },
        new UM_InAppProduct { id = "bollywoodslots.removeads", LocalizedPrice = "$1.99" },
    };

    public event Action Connected;

    public event Action<string, bool> PurchaseFinished;

    public bool IsPurchasingAvailable { get; private set; }

    public void Connect()
    {
        IsPurchasingAvailable = true;
        Connected?.Invoke();
    }

    public UM_InAppProduct GetProductById(string id) => Array.Find(catalogue, product => product.id == id);

    public void Purchase(string id)
    {
        if (takesPayment)
        {
            purchased.Add(id);
        }
        // Raised before Purchase returns here, where a real store answers later.
        PurchaseFinished?.Invoke(id, takesPayment);
    }

    public bool IsProductPurchased(string id) => purchased.Contains(id);

    public void RestorePurchases() => Debug.Log("Restored purchases: " + string.Join(", ", purchased));
}
