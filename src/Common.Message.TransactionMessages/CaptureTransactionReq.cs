/*
 * Request message for capturing a transaction identified by TransactionId. It carries caller
 * credentials, a decimal Amount and card fields as plain strings. Every property is a DataMember,
 * so its name is also its serialized member name.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class CaptureTransactionReq : TransformRequestBase
    {
        #region Constructors

        public CaptureTransactionReq()
        {

        }

        #endregion

        #region Properties
        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserPassword { get; set; }
        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string PAN { get; set; }

        [DataMember]
        public string ExpiryDate { get; set; }

        [DataMember]
        public string CVV2 { get; set; }
        #endregion
    }
}
