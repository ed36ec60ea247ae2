/*
 * Reads and writes terminal merchant batch rows through stored procedures called via
 * DataAccessDapper. A single batch can be looked up by row id, by merchant and node, or by
 * merchant, node and batch. A paged search returns SearchMerchantBatch rows, and
 * SaveTerminalMerchantBatch chooses update or insert by Id. Both private builders take their
 * parameter names from the shared static fields, so renaming one changes what the update and the
 * insert send.
 */
using Common.DbPropertyLayer;
using Common.Constants;
using Common.Message;
using SOLRANEX.Data;
using Dapper;
using System;
using System.Collections.Generic;
using MerchantMessages = Common.Message.MerchantMessages;

namespace SOLRANEX.DBHelper
{
    public class TerminalMerchantBatchDBHelper
    {

        private static string Id = "@Id";
        private static string NodeId = "@NodeId";
        private static string MerchantRefId = "@MerchantRefId";
        private static string BatchId = "@BatchId";
        private static string Status = "@Status";
        private static string CloseDate = "@CloseDate";
        private static string ClosedBy = "@ClosedBy";
        /// <summary>
        /// Looks up one batch by its row id; what comes back when no row matches is decided by
        /// SelectSingleObject.
        /// </summary>
        public static TerminalMerchantBatch GetTerminalMerchantBatch(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);
            var emp = DataAccessDapper.SelectSingleObject<TerminalMerchantBatch>(true,
               Procedures.solranex_TerminalMerchantBatchSelect.ToString(), p);
            return emp;
        }

        public static TerminalMerchantBatch GetTerminalMerchantBatch(int merchantRefId, int nodeId)
        {
            // Uses the same procedure as the three-argument overload, but sends @BatchId as a null
            // int?, leaving the batch value empty; which row is then returned depends on the
            // procedure.
            int? batchId = null;
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@NodeId", nodeId);
            p.Add("@BatchId", batchId);
            var emp = DataAccessDapper.SelectSingleObject<TerminalMerchantBatch>(true,
               Procedures.solranex_TerminalMerchantBatchSelectByMIdAndTId.ToString(), p);
            return emp;
        }
        public static TerminalMerchantBatch GetTerminalMerchantBatch(int merchantRefId, int nodeId,int batchId)
        {
           
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@NodeId", nodeId);
            p.Add("@BatchId", batchId);
            var emp = DataAccessDapper.SelectSingleObject<TerminalMerchantBatch>(true,
               Procedures.solranex_TerminalMerchantBatchSelectByMIdAndTId.ToString(), p);
            return emp;
        }

        /// <summary>
        /// Passes the paging, sort and filter values from the request unchanged; nothing is
        /// validated or defaulted here, so null handling rests with the procedure.
        /// </summary>
        public static List<SearchMerchantBatch> SearchMerchantBatchs(MerchantMessages.SearchMerchantBatchsReq request)
        {
            var p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@NodeId", request.NodeId);
            p.Add("@BatchId", request.BatchId);
            p.Add("@BankId", request.BankId);

            var emp = DataAccessDapper.SelectList<SearchMerchantBatch>(true,
                Procedures.solranex_MerchantBatchSearch.ToString(), p);

            return emp;
        }

        /// <summary>
        /// A null entity returns -1. Otherwise an Id above zero runs the update and any other Id
        /// runs the insert. The procedure's scalar is converted with Convert.ToInt64, so a null
        /// scalar gives 0.
        /// </summary>
        public static long SaveTerminalMerchantBatch(TerminalMerchantBatch entity)
        {
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var paramters = WrapeObjectUpdate(entity);
                    var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalMerchantBatchUpdate.ToString(), paramters);
                    result = Convert.ToInt64(localResult);
                }
                else
                {
                    var paramters = WrapeObjectInsert(entity);
                    {
                        var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalMerchantBatchInsert.ToString(), paramters);
                        result = Convert.ToInt64(localResult);
                    }

                }

            }
            return result;
        }

        /// <summary>
        /// The update sends all seven fields keyed by Id, including CloseDate and ClosedBy.
        /// </summary>
        static DynamicParameters WrapeObjectUpdate(TerminalMerchantBatch objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(NodeId, objectModel.NodeId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(BatchId, objectModel.BatchId);
            p.Add(Status, objectModel.Status);
            p.Add(CloseDate, objectModel.CloseDate);
            p.Add(ClosedBy, objectModel.ClosedBy);
            return p;
        }

        /// <summary>
        /// The insert sends no Id, CloseDate or ClosedBy, so a new row receives only node,
        /// merchant, batch and status. Closing details are sent only on the update path.
        /// </summary>
        static DynamicParameters WrapeObjectInsert(TerminalMerchantBatch objectModel)
        {
            var p = new DynamicParameters();
            p.Add(NodeId, objectModel.NodeId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(BatchId, objectModel.BatchId);
            p.Add(Status, objectModel.Status);
            return p;
        }
    }
}
