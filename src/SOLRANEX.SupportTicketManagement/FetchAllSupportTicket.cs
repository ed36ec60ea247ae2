/*
 * Answers a fetch-all request by loading every merchant request row through
 * MerchantRequestsDBHelper into the response and marking it successful, without reading anything
 * from the request object.
 */
using Common.Message.SupportTicketMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SupportTicketManagement
{
    public class FetchAllSupportTicket : FetchAllSupportTicket<FetchAllSupportTicketReq, FetchAllSupportTicketRes>
    {
    }
    public class FetchAllSupportTicket<T, R> : TransformOperationBase<T, R>
        where T : FetchAllSupportTicketReq, new()
        where R : FetchAllSupportTicketRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
                // The list is stored as the helper returns it, with no filtering or paging here.
                responseParameter.MerchantRequestList = MerchantRequestsDBHelper.GetAllMerchantRequests();

                responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    };
}
