/*
 * Reads and writes a transaction method through stored procedures called via Dapper.
 * GetTransactionMethod binds the id as "@ID" and maps the single result to a TransactionMethod.
 * SaveTransactionMethod uses the entity's Id to choose update or insert, builds the matching
 * parameter set with one of the two private wrappers and returns the procedure's scalar result as
 * a long.
 */
using Common.DbPropertyLayer;
using Dapper;
using System;

namespace SOLRANEX.DBHelper
{
    public class TransactionMethodDBHelper
    {
        /// <summary>
        /// Parameter names shared by both wrappers: the update set uses both, the insert set only
        /// the description.
        /// </summary>
        private static string ID = "@ID";
        private static string DESCRIBTION = "@DESCRIBTION";

        public static TransactionMethod GetTransactionMethod(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@ID", id);
            TransactionMethod l = Data.DataAccessDapper.SelectSingleObject<TransactionMethod>(procedureName: Common.Constants.Procedures.solranex_TransactionMethodSelect.ToString(), dynamicParameters: p);
            return l;
        }

        public static long SaveTransactionMethod(TransactionMethod entity)
        {
            // Stays -1 when entity is null, so callers get -1 and no procedure runs.
            long result = -1;
            if (entity!=null)
            {
                     // An Id of 0 or below means a new row, e.g. Id 0 takes the insert branch
                     // while Id 7 updates row 7.
                     if (entity.Id>0)
                    {
                        DynamicParameters parameter = WrapeObjectUpdate(entity);
                        object resultScalar = Data.DataAccessDapper.ExecuteScalar(procedureName: Common.Constants.Procedures.solranex_TransactionMethodUpdate.ToString(), dynamicParameters: parameter);
                        // Convert.ToInt64 turns a null scalar into 0.
                        result = Convert.ToInt64(resultScalar);
                    }
                    else
                    {
                        DynamicParameters parameter = WrapeObjectInsert(entity);
                        object resultScalar = Data.DataAccessDapper.ExecuteScalar(procedureName: Common.Constants.Procedures.solranex_TransactionMethodInsert.ToString(), dynamicParameters: parameter);
                        result = Convert.ToInt64(resultScalar);
                    }
            }

            return result;
        }


        private static DynamicParameters WrapeObjectUpdate(TransactionMethod objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(ID, objectModel.Id);
            p.Add(DESCRIBTION, objectModel.Describtion);

            return p;
        }

        /// <summary>
        /// The insert set carries no id, so the key is left to the procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(TransactionMethod objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(DESCRIBTION, objectModel.Describtion);

            return p;
        }
    }
}
