/*
 * Stores and reads per-bank SVA detail rows through stored procedures named by the Procedures
 * enum. SaveBankSVADetailsReport maps a report's five fields onto the static parameter names
 * through the private wrapper and runs the insert. GetBankSVADetails lists rows for a bank and an
 * optional date.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class BankSVADetailsReportDBHelper
    {
        private static string BankId = "@BankId";
        private static string TransactionType = "@TransactionType";
        private static string Value = "@Value";
        private static string Volume = "@Volume";
        private static string SVADate = "@SVADate";



        /// <summary>
        /// This method only inserts and has no update path. It returns -1 when the report is null,
        /// and otherwise returns the insert procedure's scalar as a long, where a null scalar
        /// becomes 0.
        /// </summary>
        public static long SaveBankSVADetailsReport(BankSVADetailsReport bankSVADetailsReport)
        {
            long result = -1;
            if (bankSVADetailsReport != null)
            {
                {
                    DynamicParameters p = WrapeObjectInsert(bankSVADetailsReport);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankSVADetailsReportInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }


        public static List<BankSVADetailsReport> GetBankSVADetails(long? bankId, DateTime? date = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@Date", date);

            List<BankSVADetailsReport> results = DataAccessDapper.SelectList<BankSVADetailsReport>(true, Procedures.solranex_GetBankSVADetails.ToString(), p);
            return results;
        }




        private static DynamicParameters WrapeObjectInsert(BankSVADetailsReport objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(BankId, objectModel.BankId);
            p.Add(TransactionType, objectModel.TransactionType);
            p.Add(Value, objectModel.Value);
            p.Add(Volume, objectModel.Volume);
            p.Add(SVADate, objectModel.SVADate);
            return p;
        }
    }
}
