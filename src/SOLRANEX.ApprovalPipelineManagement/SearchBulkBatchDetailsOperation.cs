/*
 * Binds the generic SearchBulkBatchDetails operation to its request and response messages, so it
 * can be used without type arguments.
 */
using SOLRANEX.DBHelper;
using Framework.Definitions;
using Common.Message.ApprovalPipelineMessages;
using SOLRANEX.ApprovalPipelineManagement.BL;
using Newtonsoft.Json;
using MerchantManagement.BL;
using MerchantManagement;
using Framework.Core;
using SOLRANEX.Utilities;
using Framework.Manager.Data;
using Framework.Tracer;
using File = System.IO.File;
using Hangfire;
using Common.Exceptions;
using Common.Message.JSONObj;
using Common.Message.JSONObj.Request;
using Common.Message.JSONObj.Response;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// All behaviour comes from the generic base; this type only fixes its type arguments.
    /// </summary>
    public class SearchBulkBatchDetails : SearchBulkBatchDetails<SearchBulkBatchDetailsReq, SearchBulkBatchDetailsRes> { }

}
