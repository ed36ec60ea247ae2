/*
 * Saves settlements, searches them and updates settlement transactions through stored procedures
 * using Dapper. Unlike the other helpers, the save and the transaction update return an int, so
 * each procedure's scalar result must fit in Int32. The search copies every field of the request
 * into named values and returns the list SelectList produces as SearchSettlement objects.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TransactionMessages;
using Dapper;
using SOLRANEX.Data;
using System;

using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class SettlementDBHelper
    {
        public static int SaveSettlement(Settlement entity)
        {
            var value = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_SettlementUpdate.ToString(),
                        p);

                    value = Convert.ToInt32(iValue);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_SettlementInsert.ToString(),
                        p);
                    value = Convert.ToInt32(iValue);
                }
            }

            return value;
        }

        /// <summary>
        /// Every request field is passed through unchanged, including nulls, so all handling of
        /// these values happens inside the procedure. A null request throws at the first Add,
        /// before any database call.
        /// </summary>
        public static List<SearchSettlement> SearchSettlement(SearchSettlementReq request)
        {
            var p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@TerminalNodeId", request.TerminalNodeId);
            p.Add("@BatchId", request.BatchId);
            p.Add("@TerminalId", request.TerminalId); ;
            p.Add("@StartDate", request.StartDate);
            p.Add("@EndDate", request.EndDate);
            p.Add("@MerchantName", request.MerchantName);
            p.Add("@MerchantBranchId", request.MerchantBranchId);


            var response = DataAccessDapper.SelectList<SearchSettlement>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_SettlementSearch.ToString()
               , p);

            return response;

        }

        /// <summary>
        /// Passes the five ids as named values and returns the scalar result as an int. The first
        /// argument to ExecuteScalar is true here, while SaveSettlement passes false, so the two
        /// calls differ in that flag.
        /// </summary>
        public static int UpdateSettlementTransactions(int terminalNodeId, int merchantRefId, int batchId, int hostRefId, int settlementId)
        {
            var p = new DynamicParameters();
            p.Add("@TerminalNodeId", terminalNodeId);
            p.Add("@MerchantRefID", merchantRefId);
            p.Add("@BatchId", batchId);
            p.Add("@HostRefID", hostRefId);
            p.Add("@SettlementId", settlementId);
            var iValue = DataAccessDapper.ExecuteScalar(true,
                //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                Procedures.solranex_UpdateSettlementTransactions.ToString(),
                p);
            return Convert.ToInt32(iValue);
        }

        /// <summary>
        /// These names are shared by both wrappers and must match the update and insert procedure
        /// parameters.
        /// </summary>
        static string Id = "@Id";
        static string BatchID = "@BatchID";
        static string SalesCount = "@SalesCount";
        static string SaleTotals = "@SaleTotals";
        static string RefundTotals = "@RefundTotals";
        static string RefundCount = "@RefundCount";
        static string TerminalID = "@TerminalID";
        static string MerchantRefID = "@MerchantRefID";
        static string Date = "@Date";
        static string TerminalNodeId = "@TerminalNodeId";
        static string MerchantID = "@MerchantID";

        private static DynamicParameters WrapeObjectUpdate(Settlement objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(BatchID, objectModel.BatchId);
            p.Add(SalesCount, objectModel.SalesCount);
            p.Add(SaleTotals, objectModel.SaleTotals);
            p.Add(RefundTotals, objectModel.RefundTotals);
            p.Add(RefundCount, objectModel.RefundCount);
            p.Add(TerminalID, objectModel.TerminalId);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(Date, objectModel.Date);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(MerchantID, objectModel.MerchantId);

            return p;
        }

        private static DynamicParameters WrapeObjectInsert(Settlement objectModel)
        {
            var p = new DynamicParameters();
            p.Add(BatchID, objectModel.BatchId);
            p.Add(SalesCount, objectModel.SalesCount);
            p.Add(SaleTotals, objectModel.SaleTotals);
            p.Add(RefundTotals, objectModel.RefundTotals);
            p.Add(RefundCount, objectModel.RefundCount);
            p.Add(TerminalID, objectModel.TerminalId);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(Date, objectModel.Date);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(MerchantID, objectModel.MerchantId);

            return p;
        }
    }
}
