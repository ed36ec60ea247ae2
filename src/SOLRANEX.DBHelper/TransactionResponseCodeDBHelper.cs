/*
 * Looks up, lists and saves transaction response codes through stored procedures called via
 * Dapper. Both readers call the same select procedure with a "@Code" parameter: a given code is
 * read as one mapped object, and a null code is read back as a list. SaveTransactionResponseCode
 * uses Code as the key to choose update or insert, fills the parameters with a private wrapper and
 * returns the scalar result as a long.
 */
using Common.DbPropertyLayer;
using Dapper;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class TransactionResponseCodeDBHelper
    {
        private static string Code = "@Code";
        private static string Description = "@Description";

        public static TransactionResponseCode GetTransactionResponseCode(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Code", id);
            TransactionResponseCode l = Data.DataAccessDapper.SelectSingleObject<TransactionResponseCode>(procedureName: Common.Constants.Procedures.solranex_TransactionResponseCodeSelect.ToString(), dynamicParameters: p);
            return l;
        }

        public static List<TransactionResponseCode> GetAllTransactionResponseCodes()
        {
            // The parameter is still added, with no value, so the procedure receives @Code as
            // null.
            int? id = null;
            DynamicParameters p = new DynamicParameters();
            p.Add("@Code", id);
            List<TransactionResponseCode> l = Data.DataAccessDapper.SelectList<TransactionResponseCode>(procedureName: Common.Constants.Procedures.solranex_TransactionResponseCodeSelect.ToString(), dynamicParameters: p);
            return l;
        }

        public static long SaveTransactionResponseCode(TransactionResponseCode entity)
        {
            // -1 marks a null entity, and in that case no procedure runs.
            long result = -1;
            if (entity != null)
            {
                // Code doubles as the key: 0 or less inserts, e.g. Code 0 adds a new row while
                // Code 5 updates code 5.
                if (entity.Code > 0)
                {
                    DynamicParameters parameter = WrapeObjectUpdate(entity);
                    object resultScalar = Data.DataAccessDapper.ExecuteScalar(procedureName: Common.Constants.Procedures.solranex_TransactionResponseCodeUpdate.ToString(), dynamicParameters: parameter);
                    // A null scalar converts to 0 here.
                    result = Convert.ToInt64(resultScalar);
                }
                else
                {
                    DynamicParameters parameter = WrapeObjectInsert(entity);
                    object resultScalar = Data.DataAccessDapper.ExecuteScalar(procedureName: Common.Constants.Procedures.solranex_TransactionResponseCodeInsert.ToString(), dynamicParameters: parameter);
                    result = Convert.ToInt64(resultScalar);
                }
            }

            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(TransactionResponseCode objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Code, objectModel.Code);
            p.Add(Description, objectModel.Description);

            return p;
        }

        /// <summary>
        /// Code is not sent on insert, so the new row's code is left to the procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(TransactionResponseCode objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Description, objectModel.Description);

            return p;
        }
    }
}
