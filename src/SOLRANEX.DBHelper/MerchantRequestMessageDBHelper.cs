/*
 * Stores and searches messages attached to merchant requests through stored procedures.
 * SearchMerchantRequest forwards paging, sort and request-id values from the request object to a
 * search procedure and maps the rows to SearchSupportTicketMessage. SaveMerchantRequestMessage
 * chooses update or insert by the entity's Id, runs the procedure for a scalar and returns it as a
 * long. The two private wrappers supply the parameter sets for those calls.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SupportTicketMessages;
using System;
using System.Collections.Generic;
using Dapper;
using SOLRANEX.Data;
using Framework.Message;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class MerchantRequestMessageDBHelper
    {
        /// <summary>
        /// Shared parameter names for the save wrappers. The search method writes its names as
        /// literals instead, so renaming these fields does not affect it.
        /// </summary>
        private static string Id = "@Id";
        private static string MessageDetails = "@MessageDetails";
        private static string MessageDate = "@MessageDate";
        private static string UserId = "@UserId";
        private static string MerchantRequestId = "@MerchantRequestId";

        #region ==================SearchMerchantRequest===========
        public static List<SearchSupportTicketMessage> SearchMerchantRequest(SearchSupportTicketMessageReq request)
        {

            // request is dereferenced directly, so a null request throws NullReferenceException
            // before any database call.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@RequestId", request.RequestId);
            

            List<SearchSupportTicketMessage> items = SOLRANEX.Data.DataAccessDapper.SelectList<SearchSupportTicketMessage>(true, Procedures.solranex_MerchantRequestMessageSearch.ToString(), p);
            return items;
        }
        #endregion

        public static long SaveMerchantRequestMessage(MerchantRequestMessage entity)
        {
            // Stays -1 when entity is null. An Id of 5 goes to update and an Id of 0 goes to
            // insert. The scalar is converted with Convert.ToInt64, so a null scalar yields 0
            // while a DBNull one throws InvalidCastException.
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestMessageUpdate.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object result2 = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantRequestMessageInsert.ToString(), p);
                    result = Convert.ToInt64(result2);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(MerchantRequestMessage objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(MessageDetails, objectModel.MessageDetails);
            p.Add(MessageDate, objectModel.MessageDate);
            p.Add(UserId, objectModel.UserId);
            p.Add(MerchantRequestId, objectModel.MerchantRequestId);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(MerchantRequestMessage objectModel)
        {
            DynamicParameters p = new DynamicParameters();  
            p.Add(MessageDetails, objectModel.MessageDetails);
            p.Add(MessageDate, objectModel.MessageDate);
            p.Add(UserId, objectModel.UserId);
            p.Add(MerchantRequestId, objectModel.MerchantRequestId);

            return p;
        }
    }
}
