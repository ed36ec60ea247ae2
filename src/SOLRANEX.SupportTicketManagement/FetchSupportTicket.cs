using Common.Message.SupportTicketMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SupportTicketManagement
{
    public class FetchSupportTicket : FetchSupportTicket<FetchSupportTicketReq, FetchSupportTicketRes>
    {
    }
    public class FetchSupportTicket<T, R> : TransformOperationBase<T, R>
        where T : FetchSupportTicketReq, new()
        where R : FetchSupportTicketRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
                responseParameter.MerchantRequest = MerchantRequestsDBHelper.GetMerchantRequest((long)requestParameter.MerchantRequestId);


                // DisplayStart 0 with DisplayLength 10000 asks for the first 10000 messages as one
                // page, not a paged slice.
                SearchSupportTicketMessageReq searchSupportTicketMessageReq = new SearchSupportTicketMessageReq
                {
                    DisplayLength = 10000,
                    DisplayStart = 0,
                    RequestId = (long)requestParameter.MerchantRequestId,
                };



                responseParameter.MerchantRequestMessages = MerchantRequestMessageDBHelper.SearchMerchantRequest(searchSupportTicketMessageReq);
                responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    };
}
