using System;

namespace GoogleMobileAds.Api {
  /// <summary>
  /// Enum representing the possible outcomes of an in-app purchase.
  /// </summary>
  public enum PurchaseResolutionType {
    /// <summary>
    /// Return this if the developer could not process the purchase.
    /// </summary>
    Failure = 0,

    /// <summary>
    /// Return this if the developer successfully handled the purchase.
    /// </summary>
    Success = 1,

    /// <summary>
    /// Return this if the user cancelled the purchase.
    /// </summary>
    Cancelled = 2,

    /// <summary>
    /// Return this if the product was invalid.
    /// </summary>
    InvalidProduct = 3
  };

  /// <summary>
  /// This interface allows developers to control the purchase process.
  /// Developers can implement this class to acknowledge a purchase.
  /// </summary>
  public interface ICustomInAppPurchase {
    /// <summary>
    /// Gets the product identifier.
    /// </summary>
    /// <value>The product identifier.</value>
    string ProductId { get; }

    /// <summary>
    /// Processes the in app purchase.
    /// Once the transaction is completed, the developer should invoke the RecordResolution method to
    /// indicate the outcome of the purchase.
    /// </summary>
    void RecordResolution(PurchaseResolutionType resolution);
  }

  /// <summary>
  /// Implement this interface to provide your own consumable
  /// item resolution. A common use case is for consumable items, which can be
  /// purchased multiple times.
  /// </summary>
  public interface ICustomInAppPurchaseProcessor {
    /// <summary>
    /// Processes the in app purchase.
    /// Once the transaction is completed, the developer should invoke the RecordResolution method to
    /// indicate the outcome of the purchase.
    /// </summary>
    /// <param name="purchase">In app purchase.</param>
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }

  /// <summary>
  /// This interface allows developers to handle default item purchases.
  /// Developers can implement this class to acknowledge a purchase.
  /// </summary>
  public interface IInAppPurchaseResult {
    /// <summary>
    /// Gets the product identifier.
    /// </summary>
    /// <value>The product identifier.</value>
    string ProductId { get; }

    /// <summary>
    /// In the event where the verification is server to server, this method
    /// flags the item as consumed or otherwise acknowledges the purchase as:
    /// Consumable items must be sent to google server with consumption token.
    /// Non-consumable and subscription type items have auto-acknowledgement flow.
    /// </summary>
    void FinishPurchase();
  }

  /// <summary>
  /// Default item purchase callback interface.
  /// Implement this interface to setup your own default item processing.
  /// A common use case is for non-consumable items, which can be purchased
  /// only once - such as permanent game unlocks or premium upgrades.
  /// </summary>
  public interface IDefaultInAppPurchaseProcessor {
    /// <summary>
    /// In the event where the verification is client-side, you should return the
    /// public key here to verify the purchase signature. Return null otherwise.
    /// </summary>
    string AndroidPublicKey { get; }

    /// <summary>
    /// Returns true if local verification succeeds.
    /// Return false if no verification type was specified or
    /// none of the previous conditional cases pass. After the
    /// delegate returns, you must call FinishPurchase() to acknowledge
    /// the result. Synchronous work done within the handler should
    /// not take a significant amount of time.
    /// For more information: https://developer.android.com/google/play/billing/billing_best_practices
    /// </summary>
    /// <param name="sku">Purchase identifier of the item.</param>
    bool IsValidPurchase(string sku);

    /// <summary>
    /// Occurs after successful purchase completion: POI
    /// Call IInAppPurchaseResult.FinishPurchase(); in order to flag the item
    /// as "consumed" for product specified in result.ProductId.
    /// </summary>
    /// <param name="result">Purchase identifier of the item.</param>
    void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
  }
}
