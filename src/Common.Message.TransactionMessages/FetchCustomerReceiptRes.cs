/*
 * Reply carrying the receipt text, mail subject and body, together with transaction, merchant and
 * terminal details and a NotificationObject from SOLRANEX.Utilities.
 */
using Framework.Definitions.Transform;
using SOLRANEX.Utilities;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchCustomerReceiptRes : TransformResponseBase
    {
        [DataMember]
        public string Receipt { get; set; }

        [DataMember]
        public string MailSubject { get; set; }

        [DataMember]
        public string MailBody { get; set; }

        [DataMember]
        public string ReceiptNo { get; set; }

        [DataMember]
        public bool BankHasTemplate { get; set; }


        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public Int64 BankId { get; set; }


        [DataMember]
        public NotificationObject NotificationObject { get; set; }

        /// <summary>
        /// TerminalId is a decimal here, matching SearchTransactionReq.TerminalID and
        /// SearchSettlementReq.TerminalId rather than the int used in GeoSearchTransactionReq.
        /// </summary>
        [DataMember]
        public decimal TerminalId { get; set; }

        [DataMember]
        public decimal TransTotalAmount { get; set; }

        [DataMember]
        public string MerchantId { get; set; }

        /// <summary>
        /// MerchantRefId travels as a string in this reply but as a nullable int in
        /// FetchCustomerReceiptReq, so the two fields do not share a type.
        /// </summary>
        [DataMember]
        public string MerchantRefId { get; set; }

        [DataMember]
        public string TerminalNodeId { get; set; }

        [DataMember]
        public Int64 TransactionId { get; set; }

        [DataMember]
        public string MaskCard { get; set; }

        [DataMember]
        public DateTime TransactionDateTime { get; set; }

        [DataMember]
        public string CardHolderName { get; set; }

        /// <summary>
        /// Nullable, so a missing response code stays distinct from 0, unlike the non-nullable
        /// CurrencyId below, which reads 0 when unset.
        /// </summary>
        [DataMember]
        public int ?ResponseCode { get; set; }

        [DataMember]
        public int CurrencyId { get; set; }

        [DataMember]
        public string ReceiptToken { get; set; }

    }
}
