/*
 * Defines the contracts for Tahweel operations: forcing an advice against an earlier transaction,
 * searching PWMS communication logs, making a deposit between mobile numbers and unregistering a
 * mobile number. The pairs travel over the Transform bases, except that the log search request
 * inherits from SearchRequestBase. Merchant and terminal identifiers are strings here, unlike the
 * decimal MerchantId in the PWMS messages, so values crossing between the two need conversion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TahweelMessages
{
    using Framework = global::Framework;
    [DataContract]
    public class ForceAdviceReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public string OriginalTransactionId { get; set; }
        [DataMember]
        public string AdviceId { get; set; }
        /// <summary>
        /// Amount, ConvenienceFee and Tips are all nullable decimals, so each can be left unset on
        /// its own; no total is computed here.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? ConvenienceFee { get; set; }
        [DataMember]
        public decimal? Tips { get; set; }
        [DataMember]
        public int? TransactionTypeID { get; set; }
        [DataMember]
        public string ReceiverMerchantId { get; set; }
        [DataMember]
        public string SenderMerchantId { get; set; }
        [DataMember]
        public string ReceiverName { get; set; }
        [DataMember]
        public string QRcode { get; set; }
    }

    [DataContract]
    public class ForceAdviceRes : Framework.Definitions.Transform.TransformResponseBase
    {

    }

    
    #region SearchCommLogPWMS
    [DataContract]
    public class CommunicationLogSearchPWMSReq : SearchRequestBase
    {
        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public string TerminalId { get; set; }


        /// <summary>
        /// DateFrom and DateTo are independent nullable values; nothing here checks that DateFrom
        /// comes before DateTo.
        /// </summary>
        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public int? PWMSId { get; set; }

        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public string Scheme { get; set; }

        [DataMember]
        public string TahweelMID { get; set; }
    }

    [DataContract]
    public class CommunicationLogSearchPWMSRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<CommunicationLogPwmsSearch> Logs { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    #endregion

    /// <summary>
    /// Row type of CommunicationLogSearchPWMSRes.Logs; unlike the other classes here, it carries no
    /// DataContract or DataMember attributes.
    /// </summary>
    public class CommunicationLogPwmsSearch
    {
        public long Id { get; set; }

        public string InternalRequest { get; set; }

        public string InternalResponse { get; set; }

        public string ExternalRequest { get; set; }

        public string ExternalResponse { get; set; }

        public int? TransactionLogId { get; set; }

        public string TerminalID { get; set; }

        public string MerchantID { get; set; }

        public DateTime? InsertionDate { get; set; }

        public DateTime? LastUpdateDate { get; set; }
    }


    #region Deposit
    [DataContract]
    public class DepositReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public string SenderMobileNumber { get; set; }

        [DataMember]
        public string ReceiverMobileNumber { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted Amount deserializes as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
    }

    [DataContract]
    public class DepositRes : Framework.Definitions.Transform.TransformResponseBase
    {
        /// <summary>
        /// TxnId is an int, whereas ForceAdviceReq identifies transactions by string.
        /// </summary>
        [DataMember]
        public int TxnId { get; set; }
    }
    #endregion


    #region UnregisterMobile

    [DataContract]
    public class UnregisterMobileRes : Framework.Definitions.Transform.TransformResponseBase
    {

    }


    [DataContract]
    public class UnregisterMobileReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }

        /// <summary>
        /// TahweelSchemeId is required, while BankId is nullable and may be left unset.
        /// </summary>
        [DataMember]
        public long TahweelSchemeId { get; set; }

        [DataMember]
        public long? BankId { get; set; }


    }

    #endregion
}
