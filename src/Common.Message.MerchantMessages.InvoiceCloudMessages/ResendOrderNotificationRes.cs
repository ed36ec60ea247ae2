/*
 * Empty response, so a resend's outcome is only what TransformResponseBase carries.
 */
using Framework.Definitions.Transform;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class ResendOrderNotificationRes: TransformResponseBase
    {
    }
}
