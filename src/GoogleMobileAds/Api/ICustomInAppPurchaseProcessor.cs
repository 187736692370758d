namespace GoogleMobileAds.Api
{
    // Defines how the purchase resolved.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is 0, so an unset resolution reads as Failure.
        /// </summary>
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    };

    /// <summary>
    /// The delegate interface for ICustomInAppPurchase (part of CustomInAppPurchase)
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The ProductId is the identifier used by the in-app purchase's SKU.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the purchase. Possible resolution options include:
        /// PurchaseResolutionSuccess: purchase completed successfully
        /// PurchaseResolutionFailure: purchase failed during processing
        /// PurchaseResolutionCancelled: purchase cancelled by the user
        /// PurchaseResolutionInvalidProduct: purchase attempt of an item invalid on the SKU
        /// Default processing is skipped if this method is called during InitiatePurchase
        /// </summary>
        /// <param name="resolution">The resolution type of the purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Request to process an in-app purchase initiated by a creative.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {

        /// <summary>
        /// Process the in-app purchase.
        /// </summary>
        /// <param name="purchase">The impurchase details associated with the request.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);

    }
}
