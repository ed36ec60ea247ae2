/*
 * Maps a MessageFormat to a new adapter for an HTTP-based host; MessagesAdapter.CreateAdapter
 * delegates here for its HTTP message types. Each call returns a fresh instance, so
 * per-transaction state set on one adapter is never shared with another. Any format not listed
 * returns null, which callers must check before use.
 */
using Common.Constants;

namespace SOLRANEX.Adapters
{
    public abstract class HTTPMessagesAdapter : MessagesAdapter
    {
        // Factory Method
        public static HTTPMessagesAdapter CreateAdapter(MessageFormat format)
        {
            // A new host format needs a case here; without one, every HTTP path through
            // MessagesAdapter.CreateAdapter returns null for it.
            switch (format)
            {
                case MessageFormat.MiGSISOPackagingScheme:
                    return new MiGSMessagesAdapter();
                case MessageFormat.MPGSHTTPPackagingScheme:
                    return new MPGSMessagesAdapter();
                case MessageFormat.BeeHTTPPackagingScheme:
                    return new BEEMessagesAdapter();
                case MessageFormat.CyberSourceHTTPPackagingScheme:
                    return new CyberSourceAdapter();
                case MessageFormat.FDSoapPackagingScheme:
                    return new FDSoapMessagesAdapter();
                case MessageFormat.UPGHTTPPackagingScheme:
                    return new UPGMessagesAdapter();
                case MessageFormat.EPGHTTPPackagingScheme:
                    return new EPGAdapter();
                case MessageFormat.SamsungHTTPPackagingScheme:
                    return new SamsungAdapter();
                case MessageFormat.ADCBHTTPPackagingScheme:
                    return new ADCBTouchPointsAdapter();
                case MessageFormat.ApplePayPackagingScheme:
                    return new ApplePayAdapter();
                case MessageFormat.BankNotificationManagementPackagingScheme:
                    return new BankNotificationmanagementAdapter();
                case MessageFormat.BenefitMessageFormatScheme:
                    return new BenefitMessagesAdapter();
                case MessageFormat.MOMOPayMessageFormatScheme:
                    return new MOMOPayMessagesAdapter();
                case MessageFormat.YellowBird:
                    return new YellowBirdDeliveryAdapter();
                case MessageFormat.MOMOPayNotificationMessageFormatScheme:
                    return new MOMOPayNotificationMessagesAdapter();

                default:
                    break;

            }
            // Reached only for formats with no case above.
            return null;
        }
    }
}
