/*
 * Stores and reads merchant SVA node report rows holding an opening balance, fund movement and
 * closing balance for a date. Saving has only an insert path, so each call with a non-null report
 * goes to the insert procedure. Reads go either by merchant reference and date, keeping the first
 * row, or by bank and date, returning all rows.
 */
namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Message;
    using Dapper;
    using SOLRANEX.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MerchantSVANodeReportDBHelper
    {
        private static string MerchantRefID = "@MerchantRefID";
        private static string OpeningBalance = "@OpeningBalance";
        private static string FundMovement = "@FundMovement";
        private static string ClosingBalance = "@ClosingBalance";
        private static string SVADate = "@SVADate";

        /// <summary>
        /// Returns -1 for null. Otherwise it returns the insert procedure's scalar converted to
        /// long, or 0 if that scalar is null.
        /// </summary>
        public static long SaveMerchantSVANodeReport(MerchantSVANodeReport merchantSVANodeReport)
        {
            long id = -1;
            if (merchantSVANodeReport != null)
            {
                DynamicParameters parameters = WrapeObjectInsert(merchantSVANodeReport);
                var data = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantSVANodeReportInsert.ToString(), parameters);
                id = Convert.ToInt64(data);
            }
            return id;
        }

        /// <summary>
        /// All three arguments may be null and are sent as SQL NULL, and oldNode defaults to null
        /// when omitted. Only the first row of the procedure's result is kept, and null is returned
        /// when it yields no rows.
        /// </summary>
        public static MerchantSVANodeReport GetMerchantSVANode(long? merchantRefId, DateTime? date, bool? oldNode = null)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@MerchantRefID", merchantRefId);
            parameters.Add("@Date", date);
            parameters.Add("@OldNode", oldNode);

            var result = DataAccessDapper.SelectList<MerchantSVANodeReport>(isNoLock: true, storeProcedure: Procedures.solranex_GetMerchantSVANode.ToString(), parameters: parameters).FirstOrDefault();
            return result;
        }

        public static List<MerchantSVANodeReport> GetMerchantSVANodeByBankId(long BankId, DateTime? date)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankId", BankId);
            parameters.Add("@Date", date);

            var result = DataAccessDapper.SelectList<MerchantSVANodeReport>(isNoLock: true, storeProcedure: Procedures.solranex_GetMerchantSVANodeByBankId.ToString(), parameters: parameters);
            return result;
        }


        #region Private
        /// <summary>
        /// No Id parameter is built, matching the insert-only save.
        /// </summary>
        static DynamicParameters WrapeObjectInsert(MerchantSVANodeReport objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(MerchantRefID, objectModel.MerchantRefID);
            retVal.Add(OpeningBalance, objectModel.OpeningBalance);
            retVal.Add(FundMovement, objectModel.FundMovement);
            retVal.Add(ClosingBalance, objectModel.ClosingBalance);
            retVal.Add(SVADate, objectModel.SVADate);
            return retVal;
        }
        #endregion Private

    }


}
