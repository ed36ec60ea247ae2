/*
 * Saves a DCCTransaction through stored procedures. It runs an update or an insert depending on
 * the entity's Id, and returns the scalar the procedure gives back. SaveDCCTransaction is the only
 * public entry point. It passes the entity to one of two private builders, which map its fields
 * onto Dapper parameters named by the shared static fields. It then runs the matching procedure
 * through DataAccessDapper.ExecuteScalar.
 */
using System.Data.SqlClient;
using Common.Constants;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Message;
using System;

namespace SOLRANEX.DBHelper
{
    public class DCCTransactionDBHelper
    {
        private static string Id = "@Id";
        private static string ForeignCurrency = "@ForeignCurrency";
        private static string ForeignAmount = "@ForeignAmount";
        private static string ExchangeRate = "@ExchangeRate";
        /// <summary>
        /// A null entity returns -1. An Id above zero means an existing row and goes to the update,
        /// while an Id of 0 or below goes to the insert. The scalar is converted to Int32 before
        /// being widened to long, so a null scalar gives 0 and a value beyond Int32 range throws
        /// OverflowException.
        /// </summary>
        public static long SaveDCCTransaction(DCCTransaction entity)
        {
            int result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var paramters = WrapeObjectUpdate(entity);
                    var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_DCCTransactionUpdate.ToString(), paramters);
                    result = Convert.ToInt32(localResult);
                }
                else
                {
                    var paramters = WrapeObjectInsert(entity);
                    {
                        var localResult = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_DCCTransactionInsert.ToString(), paramters);
                        result = Convert.ToInt32(localResult);
                    }

                }

            }
            return result;
        }

        static DynamicParameters WrapeObjectUpdate(DCCTransaction objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ForeignAmount, objectModel.ForeignAmount);
            p.Add(ForeignCurrency, objectModel.ForeignCurrency);
            p.Add(ExchangeRate, objectModel.ExchangeRate);
            return p;
        }

        static DynamicParameters WrapeObjectInsert(DCCTransaction objectModel)
        {
            var p = new DynamicParameters();
            p.Add(ForeignAmount, objectModel.ForeignAmount);
            p.Add(ForeignCurrency, objectModel.ForeignCurrency);
            p.Add(ExchangeRate, objectModel.ExchangeRate);
            return p;
        }
    }
}
