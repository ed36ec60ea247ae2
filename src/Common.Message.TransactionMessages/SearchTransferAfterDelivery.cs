/*
 * Search request and reply for transfer-after-delivery transactions. The request filters by bank,
 * host reference, mobile number, URN and a start and end date. The reply returns the matching
 * transactions, a total count and the bank name. Each transaction carries its amount, its transfer
 * type and status as both ints and display names, a date, the URN and a response text.
 */
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchTransferAfterDeliveryTransactionReq: SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long HostRefId { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }

        /// <summary>
        /// Both dates are nullable, so either can be left unset.
        /// </summary>
        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public DateTime? endDate { get; set; }

        [DataMember]
        public string URN { get; set; }
    }

    [DataContract]
    public class SearchTransferAfterDeliveryTransactionRes : TransformResponseBase
    {
        [DataMember]
        public List<TransferAfterDeliveryTransaction> TransferAfterDeliveryList { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public string BankName { get; set; }
    }

    [DataContract]
    public class TransferAfterDeliveryTransaction
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public decimal TrasnactionAmount { get; set; }

        [DataMember]
        public int TransferType { get; set; }

        [DataMember]
        public string TransferTypeName { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string URN { get; set; }

        [DataMember]
        public string ResponseFromIXNETRO { get; set; }

        [DataMember]
        public string TransferStatusName { get; set; }

        /// <summary>
        /// A numeric status carried next to TransferStatusName, and nothing here keeps the two in
        /// step.
        /// </summary>
        [DataMember]
        public int TransferStatus { get; set; }

        /// <summary>
        /// Repeated on each row, apart from the TotalCount on the reply.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
    }
}
