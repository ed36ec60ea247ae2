/*
 * Exposes the support-ticket calls: listing, fetching, saving and searching tickets, and saving a
 * message on a ticket. Each method only names its operation class and message types for the base
 * class's ExecuteOperation and returns the response it gives. No state is kept between calls.
 */
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.SupportTicketManagement;

namespace SOLRANEX.Services.Transform
{
    public class SupportTicketService : SOLRANEXTransformServiceBase, ISupportTicket
    {
        /// <summary>
        /// The request is handed on untouched, so any paging or filtering it carries is applied by
        /// FetchAllSupportTicket.
        /// </summary>
        public Common.Message.SupportTicketMessages.FetchAllSupportTicketRes FetchAll(Common.Message.SupportTicketMessages.FetchAllSupportTicketReq request)
        {
            return ExecuteOperation<FetchAllSupportTicket, Common.Message.SupportTicketMessages.FetchAllSupportTicketReq, Common.Message.SupportTicketMessages.FetchAllSupportTicketRes>(request);
        }

        public Common.Message.SupportTicketMessages.FetchSupportTicketRes Fetch(Common.Message.SupportTicketMessages.FetchSupportTicketReq request)
        {
            return ExecuteOperation<FetchSupportTicket, Common.Message.SupportTicketMessages.FetchSupportTicketReq, Common.Message.SupportTicketMessages.FetchSupportTicketRes>(request);
        }

        /// <summary>
        /// Saving a ticket and saving a message on it are separate operations with their own
        /// request types.
        /// </summary>
        public Common.Message.SupportTicketMessages.SaveSupportTicketRes Save(Common.Message.SupportTicketMessages.SaveSupportTicketReq request)
        {
            return ExecuteOperation<SaveSupportTicket, Common.Message.SupportTicketMessages.SaveSupportTicketReq, Common.Message.SupportTicketMessages.SaveSupportTicketRes>(request);
        }

        /// <summary>
        /// SaveTicketMessage is its own operation class, apart from SaveSupportTicket.
        /// </summary>
        public Common.Message.SupportTicketMessages.SaveTicketMessageRes SaveTicketMessage(Common.Message.SupportTicketMessages.SaveTicketMessageReq request)
        {
            return ExecuteOperation<SaveTicketMessage, Common.Message.SupportTicketMessages.SaveTicketMessageReq, Common.Message.SupportTicketMessages.SaveTicketMessageRes>(request);
        }

        /// <summary>
        /// Searching runs SearchSupportTicket, a different class from the one that lists all
        /// tickets.
        /// </summary>
        public Common.Message.SupportTicketMessages.SearchSupportTicketRes Search(Common.Message.SupportTicketMessages.SearchSupportTicketReq request)
        {
            return ExecuteOperation<SearchSupportTicket, Common.Message.SupportTicketMessages.SearchSupportTicketReq, Common.Message.SupportTicketMessages.SearchSupportTicketRes>(request);
        }
    }
}
