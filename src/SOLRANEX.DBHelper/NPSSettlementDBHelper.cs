/*
 * Records NPS settlements and reads back the latest one for a bank, using stored procedures from
 * the Procedures enum. The insert wrapper sends the settlement date, the last transaction id and
 * the bank id. The bank id is also the only value GetNPSSettlementGetLastPerBank takes.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class NPSSettlementDBHelper
    {

          private static string Id = "@Id";
          private static string SettlementDate = "@SettlementDate";
          private static string LastTransactionId = "@LastTransactionId";
        private static string BankId = "@BankId";

        
        public static NPSSettlement GetNPSSettlementGetLastPerBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);

            NPSSettlement results = DataAccessDapper.SelectSingleObject<NPSSettlement>(true, Procedures.solranex_NPSSettlementGetLastPerBank.ToString(), p);
            return results;
        }

        /// <summary>
        /// There is no null check here, so a null entity throws NullReferenceException inside the
        /// wrapper before any database call is made. The scalar result is returned as a long.
        /// </summary>
        public static long SaveNPSSettlement(NPSSettlement entity)
        {
            DynamicParameters p = WrapeObjectInsert(entity);
            object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_NPSSettlementInsert.ToString(), p);
            return Convert.ToInt64(obj);
        }


        private static DynamicParameters WrapeObjectInsert(NPSSettlement objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(SettlementDate, objectModel.SettlementDate);
            p.Add(LastTransactionId, objectModel.LastTransactionId);
            p.Add(BankId, objectModel.BankId);
            return p;
        }
    }
}
