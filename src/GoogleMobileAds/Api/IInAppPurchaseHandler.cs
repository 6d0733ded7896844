namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// In-app purchase listener/handler for fulfilling in-app purchases. If this is set on Ad, 
    /// it indicates the app sells in-app purchase items. Callback is invoked once the purchase is 
    /// completed and user clicks the ad.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Invoked after an in-app purchase is finished on android
        /// </summary>
        /// <param name="result">The in-app purchase result, from which it can get product Id.
        /// Call FinishPurchase to indicate developer has fulfilled purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Gets a value indicating whether a purchase is valid.  Only valid purchases should be passed to the listener.  
        /// Normally, this should just invoke IsValidPurchase(sku).
        /// </summary>
        /// <param name="sku">The sku to be checked</param>
        /// <returns>A value indicating a valid purchase or not</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the public key in Base64 which's used to verify purchase signature on
        /// android. Get this from Settings Page in developer's Google Play account.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
