using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Delegate that returns when your default purchase processor completes a purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The ProductId is the identifier used by the in-app purchase's SKU.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Call when the application has fully purchased the product or if the purchase has failed for one of the following:
        /// The purchase item is unknown, the receipt of purchase was not verified, or the purchase resulted in an error.
        /// </summary>
        void FinishPurchase();
    }

}
