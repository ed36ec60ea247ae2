/*
 * Search filter for bulk upload files by merchant and terminal, an insertion date window, file
 * name, upload status and merchant reference, with a PageSize declared here on top of
 * SearchRequestBase.
 */
using Common.Constants;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SearchBulkOrderUploadFileReq : SearchRequestBase
    {
        [DataMember]
        public long TerminalId { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }

        /// <summary>
        /// A long here, while FetchBulkOrderUploadFileReq and SaveBulkOrderUploadFileReq use an
        /// int.
        /// </summary>
        [DataMember]
        public long MerchantRefId { get; set; }

        /// <summary>
        /// Both date bounds and Status are nullable, so a caller can leave any of them unset.
        /// </summary>
        [DataMember]
        public DateTime? InsertionDateTimeFrom { get; set; }

        [DataMember]
        public DateTime? InsertionDateTimeTo { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public BulkUploadStatus? Status { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }
    }
}
