// Stands in for the billing service: every purchase answers unpaid through the listener's
// PurchaseFailed, and a restore finds nothing. Product slots 0 to 18.
using UnityEngine;
using UnityEngine.Purchasing;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public class PELDERIXInAppPurchases
{
    public static PELDERIXInAppPurchases instance = new PELDERIXInAppPurchases();
    public SKU[] SKUS = new SKU[19];

    public PELDERIXInAppPurchases()
    {
        for (int i = 0; i < SKUS.Length; i++)
        {
            SKUS[i] = new SKU { ID = "product_" + i };
        }
    }

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("[billing] " + id + " not paid");
        listener.PurchaseFailed(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Debug.Log("[billing] no purchases to restore");
    }
}

namespace UnityEngine.Purchasing
{
    public class SKU
    {
        public string ID;
    }
}
