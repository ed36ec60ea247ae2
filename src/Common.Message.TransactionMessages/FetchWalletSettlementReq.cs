/*
 * Request for wallet settlement data for one bank over an optional DateFrom to DateTo range.
 * FileType carries a Common.Constants.FetchSettlementFileType value.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchWalletSettlementReq : TransformRequestBase
    {
        #region Properties
        [DataMember]
        public Int64 BankId { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public Common.Constants.FetchSettlementFileType FileType { get; set; }

        #endregion
    }
}
