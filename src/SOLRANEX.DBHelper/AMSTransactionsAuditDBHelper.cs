/*
 * Saves one transaction audit record by mapping the entity's fields onto named Dapper parameters
 * and running the insert stored procedure as a scalar call. The value the procedure returns is
 * handed back to the caller as a long.
 */
using Common.DbPropertyLayer;
using System;
using Dapper;
using Common.Message;
using Common.Exceptions;
using SOLRANEX.Data;
using Common.Constants;

namespace SOLRANEX.DBHelper
{
    public class AMSTransactionsAuditDBHelper
    {
        #region Private Data Members

        #region Parameters

        private static string AMSTransactionAuditId = "@AMSTransactionAuditId";
        private static string AMSTxnID = "@AMSTxnID";
        private static string AuditMessage = "@AuditMessage";
        private static string CreateDateTime = "@CreateDateTime";
        private static string TrxnId = "@TrxnId";

        #endregion Parameters

        #endregion Private Data Members

        #region Public Methods

        /// <summary>
        /// Returns -1 without touching the database when entity is null. Otherwise it returns the
        /// procedure's scalar result.
        /// </summary>
        public static long SaveAMSTransactionAudit(AMSTransactionsAudit entity)
        {
            long result = -1;
            if (entity != null)
            {
                DynamicParameters parameters = WrapeObjectInsert(entity);
                object response = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AMSTransactionAuditInsert.ToString(), parameters);
                // Convert.ToInt64 turns a null response into 0, so callers can see 0 as well as -1
                // or the returned value.
                result = Convert.ToInt64(response);
            }
            return result;
        }

        #endregion Public Methods

        #region Wrap Object

        /// <summary>
        /// Each name comes from the static fields above, with its @ prefix, so each one must match
        /// a parameter of the stored procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AMSTransactionsAudit objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(AMSTxnID, objectModel.AMSTxnID);
            parameters.Add(AuditMessage, objectModel.AuditMessage);
            parameters.Add(CreateDateTime, objectModel.CreateDateTime);
            parameters.Add(TrxnId, objectModel.TrxnId);
            return parameters;
        }

        #endregion Wrap Object
    }
}
