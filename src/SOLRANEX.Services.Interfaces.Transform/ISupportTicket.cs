/*
 * Declares the support-ticket WCF contract with fully qualified SupportTicketMessages types. It
 * has fetch-all, fetch, save and search operations for tickets. SaveTicketMessage has its own
 * request and response types, separate from the ticket Save, so changing one leaves the other
 * unaffected.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ISupportTicket
    {
        [OperationContract]
        Common.Message.SupportTicketMessages.FetchAllSupportTicketRes FetchAll(Common.Message.SupportTicketMessages.FetchAllSupportTicketReq request);

        [OperationContract]
        Common.Message.SupportTicketMessages.FetchSupportTicketRes Fetch(Common.Message.SupportTicketMessages.FetchSupportTicketReq request);

        [OperationContract]
        Common.Message.SupportTicketMessages.SaveSupportTicketRes Save(Common.Message.SupportTicketMessages.SaveSupportTicketReq request);

        [OperationContract]
        Common.Message.SupportTicketMessages.SaveTicketMessageRes SaveTicketMessage(Common.Message.SupportTicketMessages.SaveTicketMessageReq request);

        [OperationContract]
        Common.Message.SupportTicketMessages.SearchSupportTicketRes Search(Common.Message.SupportTicketMessages.SearchSupportTicketReq request);
    }
}
