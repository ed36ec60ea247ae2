/*
 * Declares an enum with no members, so its values come only from casts.
 */
namespace Common.Constants
{
    public enum MomoPayTransferAfterDeliveryStatusEum
    {
    }
}
