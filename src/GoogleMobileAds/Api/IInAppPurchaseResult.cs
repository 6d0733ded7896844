namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// In-app purchase result which contains its details.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Indicates fulfillment of purchase by the implementing developer rather 
        /// than by IAP library.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product Id associated with the purchase
        /// </summary>
        /// <value>The product Id</value>
        string ProductId { get; }
    }
}
