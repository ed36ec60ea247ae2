/*
 * Wraps stored-procedure calls on AMS transaction records through Dapper. Each public static
 * method packs its arguments into a DynamicParameters set and hands it, with a procedure name, to
 * DataAccessDapper, returning the single object, list or scalar that comes back. Reads, searches
 * and the batch update pass contextAMS true, while SaveAMSTransaction passes false. Saving picks
 * update or insert from the record's id and builds its parameters through the two private Wrape
 * helpers, which take their names from the static name fields. No state is kept between calls
 * apart from those name strings.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message;
using Common.Message.TransactionMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// Stateless static helper: every member is static and each call builds its own parameter set,
    /// so concurrent callers share nothing but the name strings below.
    /// </summary>
    public class AMSTransactionsDBHelper
    {
        #region Private Variable
        /// <summary>
        /// Parameter names used only by WrapeObjectUpdate and WrapeObjectInsert; the read and
        /// search methods write their names as literals, so renaming one of these fields does not
        /// change them.
        /// </summary>
        private static string AMSTransactionId = "@AMSTransactionId";
        private static string TxnId = "@TxnId";
        private static string TransactionTypeId = "@TransactionTypeId";
        private static string Amount = "@Amount";
        private static string CRDRType = "@CRDRType";
        private static string MDRCalcValue = "@MDRCalcValue";
        private static string ConvFees = "@ConvFees";
        private static string Tips = "@Tips";
        private static string AcqFees = "@AcqFees";
        private static string NetAmount = "@NetAmount";
        private static string CreateDateTime = "@CreateDateTime";
        private static string UpdateDateTime = "@UpdateDateTime";
        private static string IsSettled = "@IsSettled";
        private static string ConsumerAmount = "@ConsumerAmount";
        private static string MerchantRefID = "@MerchantRefID";
        private static string IsWithdrawal = "@IsWithdrawal";
        private static string IsSuspect = "@IsSuspect";
        private static string SuspectDate = "@SuspectDate";
        private static string ExternalReferenceId = "@ExternalReferenceId";
        #endregion
        #region Public Methods

        /// <summary>
        /// Looks up one transaction by its primary key; whatever SelectSingleObject yields for a
        /// missing row is passed straight back to the caller.
        /// </summary>
        public static AMSTransactions GetAMSTransaction(long id)
        {
            DynamicParameters p = new DynamicParameters();
            // The literal matches the AMSTransactionId field's value, so this name and the one
            // WrapeObjectUpdate sends stay the same.
            p.Add("@AMSTransactionId", id);
            AMSTransactions result = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.AMSTransactions>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSelect.ToString(), p: p);
            return result;
        }
        
        /// <summary>
        /// Returns a merchant's summed net amount as a long, or 0 when the scalar call gives back
        /// null.
        /// </summary>
        public static long GetAMSTransactionNetAmountByMerchant(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            var result = DataAccessDapper.ExecuteScalar(contextAMS: true, proc: Procedures.solranex_AMSTransactionSumNetTrxn.ToString(), p: p);
            // Convert.ToInt64 rounds half to even if the scalar arrives as a decimal, so 12.5
            // becomes 12 and 13.5 becomes 14; any fractional part is lost in the long.
            return result != null ? Convert.ToInt64(result) : 0;
        }
        /// <summary>
        /// Returns every transaction row the procedure links to the given original transaction id,
        /// as a list rather than a single object.
        /// </summary>
        public static List<AMSTransactions> GetAMSTransactionByOriginalTxnId(long OriginalTxnId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@OriginalTxnId", OriginalTxnId);
            List<Common.DbPropertyLayer.AMSTransactions> result = DataAccessDapper.SelectList<Common.DbPropertyLayer.AMSTransactions>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSelectByOriginalTxnId.ToString(), p: p);
            return result;
        }
        /// <summary>
        /// Inside this method TxnId names the long parameter, which hides the static field of the
        /// same name; that is why the parameter name is written as a literal here.
        /// </summary>
        public static AMSTransactions GetAMSTransactionByTxnId(long TxnId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@TxnId", TxnId);
            AMSTransactions result = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.AMSTransactions>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSelectByTxnId.ToString(), p: p);
            return result;
        }

        /// <summary>
        /// Forwards every paging, sorting and filter value from the request unchanged; nothing here
        /// filters or pages, so all of that is left to the procedure.
        /// </summary>
        public static List<AMSTransactionSearch> AMSTransactionSearch(SearchAMSTransactionReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefID", request.MerchantRefID);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@TransactionTypeId", request.TransactionTypeId);
            p.Add("@TrxnID", request.TrxnID);
            p.Add("@isWithdrawalType", request.IsWithdrawalType);
            p.Add("@MerchantBranchID", request.MerchantBranchID);
            p.Add("@IsSettled", request.IsSettled);
            p.Add("@MerchantIsSVA", request.MerchantIsSVA);
            p.Add("@IsWithdrawal", request.IsWithdrawal);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@AggregatorSubMerchant", request.AggregatorSubMerchant);
            p.Add("@ParentId", request.ParentId);
            p.Add("@SelectedMerchantRefId", request.SelectedMerchantRefId);
            p.Add("@TotalCountParam", request.TotalCountParam);
            p.Add("@TypeId", request.TypeId);
            p.Add("@URN", request.URN);
            // The procedure name is passed without ToString here, unlike the single-record lookups
            // above.
            List<AMSTransactionSearch> result = DataAccessDapper.SelectList<AMSTransactionSearch>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSearchNew, p: p);
            return result;
        }
                
        public static List<AMSTransactionNonSettledSearch> AMSTransactionNonSettledSearch(SearchAMSTransactionReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefID", request.MerchantRefID);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@TransactionTypeId", request.TransactionTypeId);
            p.Add("@TrxnID", request.TrxnID);
            p.Add("@isWithdrawalType", request.IsWithdrawalType);
            p.Add("@MerchantBranchID", request.MerchantBranchID);
            p.Add("@IsSettled", request.IsSettled);
            p.Add("@MerchantIsSVA", request.MerchantIsSVA);
            p.Add("@IsWithdrawal", request.IsWithdrawal);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@AggregatorSubMerchant", request.AggregatorSubMerchant);
            p.Add("@ParentId", request.ParentId);
            p.Add("@SelectedMerchantRefId", request.SelectedMerchantRefId);
            p.Add("@TotalCountParam", request.TotalCountParam);
            p.Add("@TypeId", request.TypeId);
            List<AMSTransactionNonSettledSearch> result = DataAccessDapper.SelectList<AMSTransactionNonSettledSearch>(contextAMS: true, proc: Procedures.solranex_AMSTransactionNonSettledSearch, p: p);
            return result;
        }
                

       
        public static List<AMSTransactionSearch> AMSTransactionSearchGrid(SearchAMSTransactionReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefID", request.MerchantRefID);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@TransactionTypeId", request.TransactionTypeId);
            p.Add("@TrxnID", request.TrxnID);
            p.Add("@isWithdrawalType", request.IsWithdrawalType);
            p.Add("@MerchantBranchID", request.MerchantBranchID);
            p.Add("@IsSettled", request.IsSettled);
            p.Add("@MerchantIsSVA", request.MerchantIsSVA);
            p.Add("@IsWithdrawal", request.IsWithdrawal);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@AggregatorSubMerchant", request.AggregatorSubMerchant);
            p.Add("@ParentId", request.ParentId);
            p.Add("@SelectedMerchantRefId", request.SelectedMerchantRefId);
            p.Add("@TotalCountParam", request.TotalCountParam);
            p.Add("@TypeId", request.TypeId);
            p.Add("@URN", request.URN);
            List<AMSTransactionSearch> result = DataAccessDapper.SelectList<AMSTransactionSearch>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSearchNewGrid, p: p);
            return result;
        }       
        
        /// <summary>
        /// Both DateTime bounds are sent as given, with no time-of-day trimming, so whether the
        /// range is inclusive and how times are compared is decided by the procedure.
        /// </summary>
        public static List<AMSTransactions> GetAMSTransactionByDate(long bankId, long merchantRefId, DateTime fromDateTime, DateTime toDateTime)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@fromDate", fromDateTime);
            p.Add("@toDate", toDateTime);
            p.Add("@BankId", bankId);
            p.Add("@MerchantRefId", merchantRefId);
            List<Common.DbPropertyLayer.AMSTransactions> result = DataAccessDapper.SelectList<Common.DbPropertyLayer.AMSTransactions>(contextAMS: true, proc: Procedures.solranex_AMSTransactionSelectByDate.ToString(), p: p);
            return result;
        }


        
        /// <summary>
        /// Sets settled and suspect flags for a whole batch in one procedure call and returns the
        /// rows that procedure selects. Because it goes through SelectList, an update procedure
        /// that selects nothing gives a result with no rows.
        /// </summary>
        public static List<AMSTransactions> UpdateAMSTransactionListByBatchId(long BatchID, bool? IsSettled, bool? IsSuspect, DateTime? SuspectDate)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", BatchID);
            // Null nullable arguments are sent as database nulls, so a caller who leaves a flag
            // null passes null for it rather than skipping the parameter.
            p.Add("@IsSettled", IsSettled);
            p.Add("@IsSuspect", IsSuspect);
            p.Add("@SuspectDate", SuspectDate);
            List<Common.DbPropertyLayer.AMSTransactions> result = DataAccessDapper.SelectList<Common.DbPropertyLayer.AMSTransactions>(contextAMS: true, proc: Procedures.solranex_UpdateAMSTransactionList.ToString(), p: p);
            return result;
        }
        
        /// <summary>
        /// Inserts or updates one transaction and returns the scalar the chosen procedure yields,
        /// converted to long.
        /// </summary>
        public static long SaveAMSTransaction(AMSTransactions entity)
        {
            // -1 is returned when entity is null, since neither procedure is called then.
            long id = -1;

            if (entity != null)
            {
                // A positive id means the row already exists; 0 or a negative id is treated as
                // new, so a record with id -5 is inserted, not updated.
                if (entity.AMSTransactionId > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(objectModel: entity);
                    // Both branches pass contextAMS false, unlike the lookups, which pass true.
                    var result = DataAccessDapper.ExecuteScalar(contextAMS: false, proc: Procedures.solranex_AMSTransactionUpdate.ToString(), p);
                    id = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(objectModel: entity);
                    var result = DataAccessDapper.ExecuteScalar(contextAMS: false, proc: Procedures.solranex_AMSTransactionInsert.ToString(), p);
                    // The returned id comes from whatever the insert procedure selects as its
                    // scalar; the entity's own AMSTransactionId is not set here, so callers must
                    // use the return value.
                    id = Convert.ToInt64(result);
                }
            }

            return id;
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// Builds the update parameter set, keyed by AMSTransactionId. TxnId, TransactionTypeId,
        /// Amount, CRDRType, CreateDateTime and MerchantRefID are not sent, so this save path never
        /// passes new values for them.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(AMSTransactions objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(AMSTransactionsDBHelper.AMSTransactionId, objectModel.AMSTransactionId);
            p.Add(AMSTransactionsDBHelper.MDRCalcValue, objectModel.MDRCalcValue);
            p.Add(AMSTransactionsDBHelper.ConvFees, objectModel.ConvFees);
            p.Add(AMSTransactionsDBHelper.Tips, objectModel.Tips);
            p.Add(AMSTransactionsDBHelper.AcqFees, objectModel.AcqFees);
            p.Add(AMSTransactionsDBHelper.NetAmount, objectModel.NetAmount);
            // Only UpdateDateTime is passed on update; CreateDateTime is not part of this
            // parameter set.
            p.Add(AMSTransactionsDBHelper.UpdateDateTime, objectModel.UpdateDateTime);
            p.Add(AMSTransactionsDBHelper.ConsumerAmount, objectModel.ConsumerAmount);
            p.Add(AMSTransactionsDBHelper.IsSettled, objectModel.IsSettled);
            p.Add(AMSTransactionsDBHelper.IsWithdrawal, objectModel.IsWithdrawal);
            p.Add(AMSTransactionsDBHelper.IsSuspect, objectModel.IsSuspect);
            p.Add(AMSTransactionsDBHelper.SuspectDate, objectModel.SuspectDate);
            p.Add(AMSTransactionsDBHelper.ExternalReferenceId, objectModel.ExternalReferenceId);
            return p;
        }
        /// <summary>
        /// Builds the insert parameter set from every mapped field except AMSTransactionId, which
        /// the record does not yet have when this path is taken.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AMSTransactions objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            
            p.Add(AMSTransactionsDBHelper.TxnId, objectModel.TxnId);
            p.Add(AMSTransactionsDBHelper.TransactionTypeId, objectModel.TransactionTypeId);
            p.Add(AMSTransactionsDBHelper.Amount, objectModel.Amount);
            p.Add(AMSTransactionsDBHelper.CRDRType, objectModel.CRDRType);
            p.Add(AMSTransactionsDBHelper.MDRCalcValue, objectModel.MDRCalcValue);
            p.Add(AMSTransactionsDBHelper.ConvFees, objectModel.ConvFees);
            p.Add(AMSTransactionsDBHelper.Tips, objectModel.Tips);
            p.Add(AMSTransactionsDBHelper.AcqFees, objectModel.AcqFees);
            p.Add(AMSTransactionsDBHelper.NetAmount, objectModel.NetAmount);
            // CreateDateTime and UpdateDateTime both come from the entity, so the caller must set
            // them before saving.
            p.Add(AMSTransactionsDBHelper.CreateDateTime, objectModel.CreateDateTime);
            p.Add(AMSTransactionsDBHelper.UpdateDateTime, objectModel.UpdateDateTime);
            p.Add(AMSTransactionsDBHelper.ConsumerAmount, objectModel.ConsumerAmount);
            p.Add(AMSTransactionsDBHelper.IsSettled, objectModel.IsSettled);
            // MerchantRefID appears only in the insert set, so a transaction's merchant is given
            // when it is created and not passed again on update.
            p.Add(AMSTransactionsDBHelper.MerchantRefID, objectModel.MerchantRefID);
            p.Add(AMSTransactionsDBHelper.IsWithdrawal, objectModel.IsWithdrawal);
            p.Add(AMSTransactionsDBHelper.IsSuspect, objectModel.IsSuspect);
            p.Add(AMSTransactionsDBHelper.SuspectDate, objectModel.SuspectDate);
            p.Add(AMSTransactionsDBHelper.ExternalReferenceId, objectModel.ExternalReferenceId);
            return p;
        }
        #endregion
    }

}
