/*
 * Request for a transaction receipt by TransId. ShowRemainingRefundAmount is a plain bool, so it
 * is false unless the caller sets it.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]

    public class FetchTransactionReceiptReq: TransformRequestBase
    {

        #region Properties
        [DataMember]
        public long TransId { get; set; }

        [DataMember]
        public bool ShowRemainingRefundAmount { get; set; }

        #endregion


    }
}
