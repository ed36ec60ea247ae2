/*
 * Request to refund a transaction by TransactionId. It carries a reason, caller credentials, the
 * decimal Amount, card fields and the card holder name, plus HasToken and IsBulkRefund flags.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class RefundTransactionReq : TransformRequestBase
    {
        #region Constructors

        /// <summary>
        /// DataContractSerializer builds instances without calling this constructor, so defaults
        /// set here would not appear on deserialized requests.
        /// </summary>
        public RefundTransactionReq()
        {
        }

        #endregion

        #region Properties
        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public string RefundReason { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserPassword { get; set; }
                 
        /// <summary>
        /// Amount is a non-nullable decimal, so a request that omits it carries 0.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string PAN { get; set; }

        [DataMember]
        public string ExpiryDate { get; set; }

        [DataMember]
        public string CVV2 { get; set; }

        [DataMember]
        public Boolean HasToken { get; set; }

        [DataMember]
        public string CardHolderName { get; set; }

        [DataMember]
        public Boolean IsBulkRefund { get; set; }



        #endregion
    }
}
