/*
 * Connects Unity IAP to three consumable packs. InitializeIAP registers the product IDs and starts
 * initialization with this object as the listener, OnInitialized stores the store controller, and
 * buyitem starts purchases through that controller. When a purchase goes through, ProcessPurchase
 * adds to StaticVariables.DiamonNo according to the product and saves the total in PlayerPrefs.
 * Initialization failure, a processed purchase and a failed purchase each set InApp.oneTimeClicked
 * to true. buyitem relies on OnInitialized having run first, because mcontroller is assigned only
 * there.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIAPStoreListener :  IStoreListener
{
    /// <summary>
    /// Static, so the controller stored by one instance's initialization is shared by all
    /// instances.
    /// </summary>
    private static IStoreController mcontroller;
    private IExtensionProvider extensions;
    private static System.Action<bool> al;

    string ln_large_pack = "ln_large_pack";
    string ln_medium_pack = "ln_medium_pack";
    string ln_small_pack = "ln_small_pack";
    int m_SelectedItemIndex = -1;


    /// <summary>
    /// Purchase results arrive later, through ProcessPurchase or OnPurchaseFailed rather than here.
    /// </summary>
    public void buyitem(string productId)
    {
        Debug.Log("multiple call");
       
        mcontroller.InitiatePurchase(productId);
       
    }
    /// <summary>
    /// The Google Play key is set only on Android, and all three IDs are added as consumables
    /// before UnityPurchasing.Initialize, which reports back through OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    public void InitializeIAP()
    {
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        if (Application.platform == RuntimePlatform.Android)
        {
            builder.Configure<IGooglePlayConfiguration>()
            .SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        }
        builder.AddProduct(ln_large_pack, ProductType.Consumable);
        builder.AddProduct(ln_medium_pack, ProductType.Consumable);
        builder.AddProduct(ln_small_pack, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Keeps the controller for buyitem and the extension provider for RestorePurchases.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) // to retrive store info
    {
        mcontroller = controller;
        this.extensions = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        InApp.oneTimeClicked = true;
        Debug.Log("oneTimeClicked OnInitializeFailed   ");
    }

    /// <summary>
    /// Grants by product ID using ordinal comparison: large adds 1000, medium 500 and small 200.
    /// For example, a total of 300 becomes 800 after a medium pack. Unrecognized IDs grant nothing
    /// but still reach the flag reset and Complete below.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, ln_large_pack, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            StaticVariables.DiamonNo += 1000;
            // Saves right away so the new total is kept even if the app quits before some later
            // save.
            PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
            PlayerPrefs.Save();

        }
        else if (string.Equals(args.purchasedProduct.definition.id, ln_medium_pack, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            StaticVariables.DiamonNo += 500;
            PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
            PlayerPrefs.Save();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, ln_small_pack, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            StaticVariables.DiamonNo += 200;
            PlayerPrefs.SetInt("DiamonNo", StaticVariables.DiamonNo);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        InApp.oneTimeClicked = true;
        Debug.Log("oneTimeClicked ProcessPurchase   ");
        // Returning Complete tells Unity IAP that the purchase is finished, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The product and failure reason are not used; the method only resets the flag and logs a
    /// fixed message.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {

        InApp.oneTimeClicked = true;
        Debug.Log("oneTimeClicked OnPurchaseFailed   ");
    }

    /// <summary>
    /// Depends on extensions having been set by OnInitialized before this is called.
    /// </summary>
    public void RestorePurchases()
    {
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result);
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
