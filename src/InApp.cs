using UnityEngine;

/// <summary>
/// The gem store. It starts the purchase service through UnityIAPStoreListener and buys the packs
/// ln_large_pack, ln_medium_pack and ln_small_pack from its buttons, one purchase at a time: a click
/// is let through only when the store has answered the last one (oneTimeClicked).
/// </summary>
public class InApp : MonoBehaviour
{
    public static bool oneTimeClicked = true;
    UnityIAPStoreListener storeListener;

    void Start()
    {
        storeListener = new UnityIAPStoreListener();
        storeListener.InitializeIAP();
    }

    public void BuyPack(string productId)
    {
        if (!oneTimeClicked)
            return;
        oneTimeClicked = false;
        storeListener.buyitem(productId);
    }

    public void RestorePurchases()
    {
        storeListener.RestorePurchases();
    }
}
