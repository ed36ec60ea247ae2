/*
 * Describes one transaction as embedded in a MobileNotification: ids, sender and receiver numbers
 * and names, country ids, status, type and currency. Amount, Tips and Fees are strings while
 * TxnAmount is a decimal, and the class does not keep them in step. The code that fills it decides
 * which one holds the value used for arithmetic.
 */
using Framework.Definitions.DataContract;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class Transaction
    {
        /// <summary>
        /// TxnId is a long, the same width as the Int64 TxnId in the RequestToPay contracts, so ids
        /// pass between them without a cast.
        /// </summary>
        [DataMember] public long TxnId { get; set; }
        [DataMember] public string Amount { get; set; }
        [DataMember] public string Tips { get; set; }
        [DataMember] public string Fees { get; set; }
        [DataMember] public string Date { get; set; }
        [DataMember] public string From { get; set; }
        [DataMember] public string FromName { get; set; }
        [DataMember] public string To { get; set; }
        [DataMember] public string ToName { get; set; }
        [DataMember] public string Status { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public long ReceiverCountryId { get; set; }
        [DataMember] public long SenderCountryId { get; set; }
        [DataMember] public decimal TxnAmount { get; set; }
        [DataMember] public string ExternalTxnId { get; set; }
        [DataMember] public int TransactionTypeId { get; set; }
        [DataMember] public string TransactionTypeName { get; set; }
        [DataMember] public string Currency { get; set; }
    }
}
