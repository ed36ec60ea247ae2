/*
 * Reads and saves bank on-us BIN rows through stored procedures via Dapper. The read passes a bank
 * id and returns the procedure's rows as BankOnusBin objects. The save picks the update or insert
 * procedure by the entity's Id and converts the procedure's scalar result to a long. The two
 * private wrappers share the static parameter-name fields, so changing one of those strings
 * changes what both procedures receive.
 */
namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Common.DbPropertyLayer;
    using Dapper;
    using SOLRANEX.Data;
    using System;
    using System.Collections.Generic;


    public class BankBinOnusDBHelper
    {
        /// <summary>
        /// Each name must match the parameter the stored procedure declares. Insert sends
        /// InsertionDate but no Id, and update sends Id but no InsertionDate.
        /// </summary>
        private static string Id = "@Id";
        private static string BankId = "@BankId";
        private static string Bin = "@Bin";
        private static string IsDeleted = "@IsDeleted";
        private static string InsertionDate = "@InsertionDate";

        public static List<BankOnusBin> GetBankOnusBinByBankId(long id)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@BankId", id);
            var result = DataAccessDapper.SelectList<BankOnusBin>(isNoLock: true, storeProcedure: Procedures.solranex_BankOnusBinSelectByBankId.ToString(), parameters: parameters);
            return result;
        }
        /// <summary>
        /// Returns -1 for a null argument without touching the database. Otherwise it returns the
        /// chosen procedure's scalar, and a null scalar converts to 0. Example: Id 12 goes to
        /// update, while Id 0 or -3 goes to insert.
        /// </summary>
        public static long SaveBankOnusBin(BankOnusBin bankOnusBin)
        {
            long id = -1;
            if (bankOnusBin != null)
            {
                if (bankOnusBin.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(bankOnusBin);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankOnusBinUpdate.ToString(), parameters);
                    id = Convert.ToInt64(data);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(bankOnusBin);
                    var data = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BankOnusBinInsert.ToString(), parameters);
                    id = Convert.ToInt64(data);
                }
            }
            return id;
        }

        static DynamicParameters WrapeObjectUpdate(BankOnusBin objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(Id, objectModel.Id);
            retVal.Add(BankId, objectModel.BankId);
            retVal.Add(Bin, objectModel.Bin);
            retVal.Add(IsDeleted, objectModel.IsDeleted);
            return retVal;
        }

        static DynamicParameters WrapeObjectInsert(BankOnusBin objectModel)
        {
            DynamicParameters retVal = new DynamicParameters();
            retVal.Add(BankId, objectModel.BankId);
            retVal.Add(Bin, objectModel.Bin);
            retVal.Add(IsDeleted, objectModel.IsDeleted);
            retVal.Add(InsertionDate, objectModel.InsertionDate);
            return retVal;
        }
    }
}
