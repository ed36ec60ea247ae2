/*
 * Reads, searches and saves merchant requests through stored procedures via DataAccessDapper.
 * Lookups come in several shapes. One request can be fetched by id and mapped to
 * SearchSupportTicket, or every request through the same select procedure with @Id set to null.
 * Lists can also be filtered by bank, merchant reference id or merchant branch id, each through
 * its own procedure. The search method turns a SearchSupportTicketReq into a long set of filter,
 * paging and sort parameters. Saving picks the update or insert procedure by Id, and two private
 * wrappers that share the static name fields supply the parameters.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SupportTicketMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class MerchantRequestsDBHelper
    {
        /// <summary>
        /// Parameter names used by the save wrappers and by GetAllMerchantRequests. The other reads
        /// write their names as literals.
        /// </summary>
        private static string Id = "@Id";
        private static string RequestTypeID = "@RequestTypeID";
        private static string RequestDateTime = "@RequestDateTime";
        private static string MerchantRefID = "@MerchantRefID";
        private static string isHandled = "@isHandled";
        private static string Details = "@Details";
        private static string CloseDate = "@CloseDate";
        private static string ClosedBy = "@ClosedBy";
        private static string Comments = "@Comments";
        private static string TerminalNodeId = "@TerminalNodeId";
        private static string SeverityTypeID = "@SeverityTypeID";
        private static string CreatorID = "@CreatorID";

        #region ==============GetMerchantRequest=================
        /// <summary>
        /// This method and GetAllMerchantRequests call the same select procedure. This one binds a
        /// real id and maps one row to SearchSupportTicket. The list form binds null and maps rows
        /// to MerchantRequest.
        /// </summary>
        public static SearchSupportTicket GetMerchantRequest(long id)
        {
            DynamicParameters p = new DynamicParameters();
            // The literal matches the Id field's text, so both reads bind the same parameter name.
            p.Add("@Id", id);

            SearchSupportTicket item = SOLRANEX.Data.DataAccessDapper.SelectSingleObject<SearchSupportTicket>(true, Procedures.solranex_MerchantRequestsSelect.ToString(), p);
            return item;
        }
        #endregion
        #region ==============GetAllMerchantRequests=================
        public static List<MerchantRequest> GetAllMerchantRequests()
        {
            // This local hides the static Id field, hence the fully qualified name on the next
            // Add.
            int? Id = null;

            DynamicParameters p = new DynamicParameters();
            p.Add(DBHelper.MerchantRequestsDBHelper.Id, Id);

            List<MerchantRequest> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantRequest>(true, Procedures.solranex_MerchantRequestsSelect.ToString(), p);
            return items;
        }
        #endregion

        #region ==============GetAllMerchantRequestsByBank=================
        public static List<MerchantRequest> GetAllMerchantRequestsByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@bankId", bankId);

            List<MerchantRequest> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantRequest>(true, Procedures.solranex_MerchantRequestsSelectByBank.ToString(), p);
            return items;
        }
        #endregion

        /// <summary>
        /// The decimal reference id is passed through unchanged. Any narrowing of the rows happens
        /// inside the procedure, because no filtering is done here.
        /// </summary>
        public static List<MerchantRequest> GetUnhandledMerchantRequestsByMerchantRefId(decimal merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);

            List<MerchantRequest> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantRequest>(true, Procedures.solranex_MerchantRequestsSelectByMerchantRefId.ToString(), p);
            return items;
        }

        public static List<MerchantRequest> GetUnhandledMerchantRequestsByMerchantBranchId(long merchantBranchId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantBranchId", merchantBranchId);

            List<MerchantRequest> items = SOLRANEX.Data.DataAccessDapper.SelectList<MerchantRequest>(true, Procedures.solranex_MerchantRequestsSelectByMerchantBranchId.ToString(), p);
            return items;
        }

        public static long SaveMerchantRequest(MerchantRequest entity)
        {
            // Returns -1 for a null entity. An Id above 0 updates and anything else inserts. The
            // scalar goes through Convert.ToInt64, which gives 0 for a null scalar.
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestsUpdate.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestsInsert.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
            }
            return result;
        }
        #region ==================SearchMerchantRequest===========
        public static List<SearchSupportTicket> SearchMerchantRequest(SearchSupportTicketReq request)
        {
            // @IsClosed is derived from IsAll: IsAll false gives false, and IsAll true gives null.
            // For example, a request with IsAll = true binds @IsClosed as null rather than true.
            bool? isCloseParam = !request.IsAll ? (bool?)request.IsAll : null;

            DynamicParameters p = new DynamicParameters();
            // Paging and sort values are forwarded as given; no defaults or bounds are applied
            // here.
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);
            p.Add("@TicketNumber", request.TicketNumber);
            p.Add("@ServerityType", request.ServerityType);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@TerminalNodeId", request.TerminalNodeId);
            p.Add("@ProblemTypeId", request.ProblemTypeId);
            p.Add("@DateFrom", request.DateFrom);
            p.Add("@DateTo", request.DateTo);
            p.Add("@IsClosed", isCloseParam);
            p.Add("@MerchantBranchId", request.MerchantBranchId);
            // The request's CreatorId property is bound under the name @CreatorID, which matches
            // the text of the static CreatorID field that the save wrappers use.
            p.Add("@CreatorID", request.CreatorId);
            p.Add("@RequestFromUserType", request.RequestFromUserType);
            
            List<SearchSupportTicket> items = SOLRANEX.Data.DataAccessDapper.SelectList<SearchSupportTicket>(true, Procedures.solranex_MerchantRequestSearch.ToString(), p);
            return items;
        }
        #endregion


        private static DynamicParameters WrapeObjectUpdate(MerchantRequest objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(RequestTypeID, objectModel.RequestTypeId);
            p.Add(RequestDateTime, objectModel.RequestDateTime);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            // The model's IsHandled property is bound under the lower-case name held in the
            // isHandled field.
            p.Add(isHandled, objectModel.IsHandled);
            p.Add(Details, objectModel.Details);
            p.Add(CloseDate, objectModel.CloseDate);
            p.Add(ClosedBy, objectModel.ClosedBy);
            p.Add(Comments, objectModel.Comments);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(SeverityTypeID, objectModel.SeverityTypeId);
            p.Add(CreatorID, objectModel.CreatorId);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(MerchantRequest objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(RequestTypeID, objectModel.RequestTypeId);
            p.Add(RequestDateTime, objectModel.RequestDateTime);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(isHandled, objectModel.IsHandled);
            p.Add(Details, objectModel.Details);
            p.Add(CloseDate, objectModel.CloseDate);
            p.Add(ClosedBy, objectModel.ClosedBy);
            p.Add(Comments, objectModel.Comments);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(SeverityTypeID, objectModel.SeverityTypeId);
            p.Add(CreatorID, objectModel.CreatorId);

            return p;
        }
    }
}
