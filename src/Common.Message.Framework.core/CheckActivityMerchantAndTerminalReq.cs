/*
 * Request data contract carrying a Merchant, a Terminal and a TransactionChannel value; the blank
 * lines after each attribute have no effect on serialization.
 */
using System.Runtime.Serialization;
using Framework.Definitions;
using Common.DbPropertyLayer;
using Common.Constants;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CheckActivityMerchantAndTerminalReq : RequestBase
    {
        [DataMember]

        public Merchant CurrentMerchant { get; set; }

        [DataMember]

        public Terminal CurrentTerminal { get; set; }

        [DataMember]

        public TransactionChannel CheckForChannel { get; set; }
    }
}
