/*
 * Stores and reads Benefit account settings, meaning the tranportal ID, resource key, IV, URL and
 * password, through stored procedures called via DataAccessDapper. An account can be fetched by
 * its own id or by a merchant id. SaveBenefitAccount calls the update or insert procedure
 * depending on the entity's Id, and builds the parameters with the private wrapper for that path.
 * Both wrappers draw their parameter names from the static fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class BenefitAccountDBHelper
    {
        #region Properties
        /// <summary>
        /// The update set sends all six of these names, and the insert set sends the same names
        /// without Id.
        /// </summary>
        private static string Id = "@Id";
        private static string TranportalID = "@TranportalID";
        private static string ResourceKey = "@ResourceKey";
        private static string URL = "@URL";
        private static string Password = "@Password";
        private static string IV = "@IV";

        #endregion

        #region methods

        public static BenefitAccount GetBenefitAccount(long id)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", id);
            BenefitAccount result = DataAccessDapper.SelectSingleObject<BenefitAccount>(true, Procedures.solranex_BenefitAccountSelect.ToString(), queryParameters);
            return result;
        }

        public static BenefitAccount GetBenefitAccountByMerchantID(decimal merchantID)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@MerchantID", merchantID);
            BenefitAccount result = DataAccessDapper.SelectSingleObject<BenefitAccount>(true, Procedures.solranex_BenefitAccountSelectByMerchantID.ToString(), queryParameters);
            return result;
        }

        /// <summary>
        /// A positive Id selects update; zero or negative selects insert; a null entity returns -1
        /// with no call. The scalar is read with Convert.ToInt32, so a null scalar gives 0 and a
        /// value outside the int range throws an OverflowException, unlike the long-returning Apple
        /// Pay save.
        /// </summary>
        public static int SaveBenefitAccount(BenefitAccount entity)
        {
            int recentRelatedEntityID = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var queryParameters = WrapeObjectUpdate(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BenefitAccountUpdate.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt32(relatedEntityObject);
                }
                else
                {
                    var queryParameters = WrapeObjectInsert(entity);
                    object relatedEntityObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BenefitAccountInsert.ToString(), queryParameters);
                    recentRelatedEntityID = Convert.ToInt32(relatedEntityObject);
                }
            }
            return recentRelatedEntityID;
        }

        /// <summary>
        /// Sends Id together with all five account fields, so the entity must already hold every
        /// value that is meant to be passed, not only the changed ones.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BenefitAccount objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(Id, objectModel.Id);
            queryParameters.Add(TranportalID, objectModel.TranportalID);
            queryParameters.Add(ResourceKey, objectModel.ResourceKey);
            queryParameters.Add(IV, objectModel.IV);
            queryParameters.Add(URL, objectModel.URL);
            queryParameters.Add(Password, objectModel.Password);
            return queryParameters;
        }

        /// <summary>
        /// The same five fields as the update set, without Id, since a new entity has none.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BenefitAccount objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(TranportalID, objectModel.TranportalID);
            queryParameters.Add(ResourceKey, objectModel.ResourceKey);
            queryParameters.Add(IV, objectModel.IV);
            queryParameters.Add(URL, objectModel.URL);
            queryParameters.Add(Password, objectModel.Password);
            return queryParameters;
        }

        #endregion

    }
}
