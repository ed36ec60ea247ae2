/*
 * Request/response pairs for validating uploaded bulk refund, request-to-pay and merchant files,
 * plus a save request for bulk merchants keyed by master id. Each validate request carries the
 * content as a string together with the file name, path and an item count, and each validate
 * response returns a TicketId. The refund and merchant requests are scoped by BankId, while the
 * request-to-pay one is scoped by MerchantRefId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class ValidateBulkRefundReq : TransformRequestBase
    {
        [DataMember()]
        public string Refund { get; set; }

        [DataMember()]
        public string FileName { get; set; }

        [DataMember()]
        public string FilePath { get; set; }

        [DataMember()]
        public long BankId { get; set; }

        [DataMember()]
        public int Count { get; set; }
    }


    [DataContract]
    public class ValidateBulkR2PReq : TransformRequestBase
    {
        [DataMember()]
        public string R2P { get; set; }

        [DataMember()]
        public string FileName { get; set; }

        [DataMember()]
        public string FilePath { get; set; }

        [DataMember()]
        public int MerchantRefId { get; set; }

        [DataMember()]
        public int R2PCount { get; set; }

    }

    [DataContract]
    public class ValidateBulkMerchantReq : TransformRequestBase
    {
        [DataMember()]
        public string Merchants { get; set; }

        [DataMember()]
        public string FileName { get; set; }

        [DataMember()]
        public string FilePath { get; set; }

        [DataMember()]
        public long BankId { get; set; }

        [DataMember()]
        public int MerchantCount { get; set; }
        [DataMember()]
        public bool IsFromPortal { get; set; }

        /// <summary>
        /// Nullable here, so a validation request may omit the master id, while SaveBulkMerchantReq
        /// sends it as a plain long that defaults to zero.
        /// </summary>
        [DataMember()]
        public long? BulkMerchantMasterId { get; set; }


    }

    [DataContract]
    public class SaveBulkMerchantReq : TransformRequestBase
    {

        [DataMember()]
        public long BulkMerchantMasterId { get; set; }

    }


    [DataContract]
    public class ValidateBulkRefundRes : TransformResponseBase
    {
        [DataMember()]
        public long TicketId { get; set; }

    }

    [DataContract]
    public class ValidateBulkR2PRes : TransformResponseBase
    {
        [DataMember()]
        public long TicketId { get; set; }

    }

    [DataContract]
    public class ValidateBulkMerchantRes : TransformResponseBase
    {
        [DataMember()]
        public long TicketId { get; set; }

    }

    /// <summary>
    /// Declares no members of its own, so the save outcome is reported only through
    /// TransformResponseBase.
    /// </summary>
    [DataContract]
    public class SaveBulkMerchantRes : TransformResponseBase
    {

    }
}
