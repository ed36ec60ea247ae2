/*
 * Request for top merchants, scoped by BankId and FromDate. FromDate is non-nullable, so an unset
 * value is DateTime.MinValue.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class GetTopMerchantReq : TransformRequestBase
    {
        #region Properties

        [DataMember]
        public Int64 BankId { get; set; }

        [DataMember]
        public DateTime FromDate { get; set; }

        #endregion
    }
}
