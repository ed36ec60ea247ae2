/*
 * Closes the generic bulk-file search operation over its concrete request and response message
 * types.
 */
using AutoMapper;
using Framework.Core;
using Framework.InfraStructure;
using Framework.InfraStructure.SystemMode;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages.InvoiceCloudMessages;

namespace SOLRANEX.MerchantManagement.Invoice
{
    public class SearchBulkOrderUploadFile : SearchBulkOrderUploadFile<SearchBulkOrderUploadFileReq, SearchBulkOrderUploadFileRes>
    { }
}
