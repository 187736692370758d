using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Declare that you are using the DefaultInAppPurchaseProcessor invocation path. Your 
    /// implementation must conform to this.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Delegate method to call back when your purchase workflow completes.
        /// </summary>
        /// <param name="result">The result object returned to identify the in app purchase</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);


        /// <summary>
        /// Called by the ad infrastructure to determine if a product Id is valid before a
        /// purchase takes place.
        /// </summary>
        /// <param name="sku">The SKU of the product being purchased.</param>
        /// <returns>True if the purchase is valid, false otherwise.</returns>
        bool IsValidPurchase(String sku);

        /// <summary>
        /// Set an Android public key of final value for your application. This key will be
        /// used by the purchase infrastructure to determine if purchases are valid.
        /// </summary>
        String AndroidPublicKey { get; }
    }
}
