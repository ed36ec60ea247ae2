/*
 * Reads and writes a bank's fraud reports through named stored procedures run by DataAccessDapper.
 * Save builds its parameters with WrapeObjectInsert and returns the procedure's scalar result as
 * an int. Each lookup builds its own DynamicParameters from a bank id, plus a date for the two
 * list reports. It maps the result rows to FraudReport, MerchantFraudReport or
 * TransactionFraudReport.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;


namespace SOLRANEX.DBHelper
{
    public class ReportsDBHelper
    {
        /// <summary>
        /// Parameter names used only by WrapeObjectInsert; the lookup methods write their parameter
        /// names inline.
        /// </summary>
        private static String InsertionDate = "@InsertionDate";
        private static String BankId = "@BankId";
        private static String ReportDate = "@ReportDate";

        /// <summary>
        /// A null entity returns -1 without touching the database. Otherwise the scalar is passed
        /// through Convert.ToInt32, so a null scalar yields 0, and a value that cannot be converted
        /// throws.
        /// </summary>
        public static int Save(FraudReport entity) 
        {
            int result = -1;
            if (entity != null) {
                object id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_FraudReportInsert.ToString(), WrapeObjectInsert(entity));
                result = Convert.ToInt32(id);
            }
            return result;
        }
        public static FraudReport LastFraudReportsByBank(long bankId) 
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            FraudReport FraudReport = DataAccessDapper.SelectSingleObject<FraudReport>(true,
                Procedures.solranex_LastFraudReportsByBank.ToString(), p);
            return FraudReport;
        }

        public static List<MerchantFraudReport> GetFraudMerchantReport(long bankId, DateTime date)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@ByDate", date);

            List<MerchantFraudReport> FraudReport = DataAccessDapper.SelectList<MerchantFraudReport>(true,
                Procedures.solranex_FraudMerchantReport.ToString(), p);
            return FraudReport;
        }

        public static List<TransactionFraudReport> GetFraudTransactionReport(long bankId, DateTime date)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@ByDate", date);

            List<TransactionFraudReport> FraudReport = DataAccessDapper.SelectList<TransactionFraudReport>(true,
                Procedures.solranex_FraudTransactionReport.ToString(), p);
            return FraudReport;
        }

        /// <summary>
        /// Sends only InsertionDate, BankId and ReportDate, and no id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(FraudReport objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(InsertionDate, objectModel.InsertionDate);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(ReportDate, objectModel.ReportDate);

            return parameters;
        }
    }
}
