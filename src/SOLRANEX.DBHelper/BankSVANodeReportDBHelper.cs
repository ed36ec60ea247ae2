/*
 * Stores and reads a bank's SVA node report, which holds the opening balance, fund movement and
 * closing balance for an SVA date, through stored procedures named by the Procedures enum. Saving
 * goes through the private insert wrapper. Reading returns one row chosen by bank, optional date
 * and optional oldNode flag.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class BankSVANodeReportDBHelper
    {
        private static string BankId = "@BankId";
        private static string OpeningBalance = "@OpeningBalance";
        private static string FundMovement = "@FundMovement";
        private static string ClosingBalance = "@ClosingBalance";
        private static string SVADate = "@SVADate";


        /// <summary>
        /// Returns -1 for a null report and makes no database call in that case. Otherwise it
        /// inserts the report and returns the scalar result as a long.
        /// </summary>
        public static long SaveBankSVANodeReport(BankSVANodeReport bankSVANodeReport)
        {
            long result = -1;
            if (bankSVANodeReport != null)
            {
                {
                    DynamicParameters p = WrapeObjectInsert(bankSVANodeReport);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankSVANodeReportInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }



        /// <summary>
        /// Returns a single object rather than a list. oldNode and date default to null and are
        /// forwarded as they are.
        /// </summary>
        public static BankSVANodeReport GetBankSVANode(long? bankId, DateTime? date = null, bool? oldNode = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@Date", date);
            p.Add("@OldNode", oldNode);

            BankSVANodeReport results = DataAccessDapper.SelectSingleObject<BankSVANodeReport>(true, Procedures.solranex_GetBankSVANode.ToString(), p);
            return results;
        }




        private static DynamicParameters WrapeObjectInsert(BankSVANodeReport objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(BankId, objectModel.BankId);
            p.Add(OpeningBalance, objectModel.OpeningBalance);
            p.Add(FundMovement, objectModel.FundMovement);
            p.Add(ClosingBalance, objectModel.ClosingBalance);
            p.Add(SVADate, objectModel.SVADate);
            return p;
        }
    }
}
