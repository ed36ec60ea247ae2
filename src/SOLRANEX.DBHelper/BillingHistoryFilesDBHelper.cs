/*
 * Reads and writes billing history file records through DataAccessDapper, building Dapper
 * parameter sets from method arguments or from a BillingHistoryFiles model. One reader looks up a
 * single record by bank, settlement date and settlement type, and the other looks one up by bank
 * and settlement type alone. Save packs every model field through WrapeObjectInsert and returns
 * the insert procedure's scalar as a long.
 */
using Common.DbPropertyLayer;
using Dapper;
using System;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: BillingHistoryFiles.
    /// </summary>
    public class BillingHistoryFilesDBHelper
    {
        //Column Names: 
        private static string BankId = "@BankId";
        private static string FileContent = "@FileContent";
        private static string FileDataSerialized = "@FileDataSerialized";
        private static string SettlementDate = "@SettlementDate";
        private static string CreateDate = "@CreateDate";
        private static string SettlementTypeId = "@SettlementTypeId";
        private static string InvoiceNumber = "@InvoiceNumber";

        public static BillingHistoryFiles GetHistoryFiles(long bankId, DateTime settlementDate, int settlementTypeId)
        {
            DynamicParameters p = new DynamicParameters();
            // These literal names match the values of the BankId, SettlementDate and
            // SettlementTypeId fields, so renaming a parameter means changing both places.
            p.Add("@BankId", bankId);
            p.Add("@SettlementDate", settlementDate);
            p.Add("@SettlementTypeId", settlementTypeId);
            BillingHistoryFiles billingFiles = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.BillingHistoryFiles>(true, Procedures.solranex_BillingHistoryFilesSelect, p);
            return billingFiles;
        }
        public static BillingHistoryFiles GetLastHistoryFile(long? bankId, int settlementTypeId)
        {
            DynamicParameters p = new DynamicParameters();
            // bankId is nullable and is passed as it is, so a null bank id goes out as a parameter
            // value instead of being rejected here.
            p.Add("@BankId", bankId);
            p.Add("@SettlementTypeId", settlementTypeId);
            BillingHistoryFiles billingFiles = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.BillingHistoryFiles>(true, Procedures.solranex_LastBillingHistoryFileSelect, p);
            return billingFiles;
        }
        public static long Save(BillingHistoryFiles billingHistoryFiles)
        {
            // There is no null guard, so a null model throws NullReferenceException inside
            // WrapeObjectInsert before any database call.
            long result = -1;
            DynamicParameters p = WrapeObjectInsert(billingHistoryFiles);
            object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BillingHistoryFilesInsert.ToString(), p);
            // Convert.ToInt64 turns a null scalar into 0 and throws on a value it cannot convert,
            // such as DBNull.
            result = System.Convert.ToInt64(o);
            return result;
        }
        private static DynamicParameters WrapeObjectInsert(BillingHistoryFiles objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(BankId, objectModel.BankId);
            p.Add(FileContent, objectModel.FileContent);
            p.Add(FileDataSerialized, objectModel.FileDataSerialized);
            p.Add(SettlementDate, objectModel.SettlementDate);
            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(SettlementTypeId, objectModel.SettlementTypeId);
            p.Add(InvoiceNumber, objectModel.InvoiceNumber);
            return p;
        }
    }
}
