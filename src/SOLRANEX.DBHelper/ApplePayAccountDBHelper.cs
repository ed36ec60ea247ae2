/*
 * Reads and writes Apple Pay account rows through stored procedures called via DataAccessDapper,
 * passing each procedure as the name of a Procedures enum member. GetApplePayAccount fetches one
 * row by id. SaveApplePayAccount uses the entity's Id to choose between the update and insert
 * procedures, and builds the matching parameter set with one of the two private wrappers. Both
 * wrappers take their parameter names from the static fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class ApplePayAccountDBHelper
    {
        #region Properties
        /// <summary>
        /// Parameter names shared by the wrappers: the update set uses both, the insert set only
        /// the merchant identifier.
        /// </summary>
        private static string Id = "@Id";
        private static string InternalMerchantIdentifier = "@InternalMerchantIdentifier";
        #endregion

        #region methods

        public static ApplePayAccount GetApplePayAccount(long id)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", id);
            ApplePayAccount result = DataAccessDapper.SelectSingleObject<ApplePayAccount>(true, Procedures.solranex_ApplePayAccountSelect.ToString(), queryParameters);
            return result;
        }

        /// <summary>
        /// An Id above zero counts as an existing row (update); zero or negative counts as new
        /// (insert). A null entity skips the database and returns -1. Otherwise the procedure's
        /// scalar goes through Convert.ToInt64, so a null scalar comes back as 0.
        /// </summary>
        public static long SaveApplePayAccount(ApplePayAccount entity)
        {
            long recentRelatedEntityID = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {

                    var queryParameters = WrapeObjectUpdate(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApplePayAccountUpdate.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt64(relatedEntityObject);

                }
                else
                {

                    var queryParameters = WrapeObjectInsert(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApplePayAccountInsert.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt64(relatedEntityObject);
                }
            }
            return recentRelatedEntityID;
        }

        private static DynamicParameters WrapeObjectUpdate(ApplePayAccount objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(Id, objectModel.Id);
            queryParameters.Add(InternalMerchantIdentifier, objectModel.InternalMerchantIdentifier);
            return queryParameters;
        }

        /// <summary>
        /// Id is not sent, because this path runs only when the entity's Id is zero or less.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(ApplePayAccount objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(InternalMerchantIdentifier, objectModel.InternalMerchantIdentifier);
            return queryParameters;
        }

        #endregion

    }
}
