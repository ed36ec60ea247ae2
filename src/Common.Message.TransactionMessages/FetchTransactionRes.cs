/*
 * Reply describing one transaction: the FetchTransaction record from Common.DbPropertyLayer plus
 * names for the bank, merchant, branch, host and terminal type. It also carries refund details and
 * values such as RefundButton, EnableMultiRefund and IsVoidEnabled.
 */
using Common.DbPropertyLayer;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;
using System;
using Common.Constants;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchTransactionRes : TransformResponseBase
    {

        #region Constructors

        #endregion

        #region Properties
        [DataMember]
        public FetchTransaction Transaction { get; set; }
        /// <summary>
        /// BankId and MerchantBranchId are nullable, so a reply can omit them instead of sending 0.
        /// </summary>
        [DataMember]
        public long? BankId { get; set; }
        [DataMember]
        public long? MerchantBranchId { get; set; }
        [DataMember]
        public string TerminalTypeName { get; set; }
        [DataMember]
        public string HostName { get; set; }
        [DataMember]
        public string TransactionMethod { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string TransactionResponseCode { get; set; }
        [DataMember]
        public string BranchName { get; set; }
        /// <summary>
        /// The attribute still applies across the blank line, so MDRCalcValue is serialized like
        /// the other members.
        /// </summary>
        [DataMember]

        public decimal? MDRCalcValue { get; set; }

        [DataMember]
        public Int32  RefundButton { get; set; }

        [DataMember]
        public bool EnableMultiRefund { get; set; }

        [DataMember]
        public string TransactionTypeName { get; set; }

        [DataMember]
        public string RefundReason { get; set; }

        [DataMember]
        public string RefundSource { get; set; }

        [DataMember]
        public string RefundUserCreator { get; set; }

        /// <summary>
        /// Typed as the Common.Constants.MessageFormat enum, unlike the string MessageFormat of
        /// FetchTransactionReceiptRes. DataContractSerializer writes enum values by member name, so
        /// renaming an enum member changes what is sent.
        /// </summary>
        [DataMember]
        public Common.Constants.MessageFormat TransactionMessageFormat { get; set; }

        [DataMember]
        public bool IsVoidEnabled { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string DeviceFingerprint { get; set; }

        [DataMember]
        public Int32 OrderSource { get; set; }
        [DataMember]
        public Int32 DecimalFraction { get; set; }

        [DataMember]
        public string TxnSource { get; set; }
        #endregion
    }
}
