// Stand-in for Unity IAP's ProductType, InitializationFailureReason, PurchaseProcessingResult and PurchaseFailureReason.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        DuplicateTransaction
    }
}
