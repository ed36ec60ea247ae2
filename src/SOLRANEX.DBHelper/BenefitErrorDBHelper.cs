/*
 * Records and fetches Benefit error entries keyed by a Guid, through DataAccessDapper stored
 * procedures. Saving always runs the insert procedure. There is no update branch here, and unlike
 * the account helpers, the Id is sent with the insert.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class BenefitErrorDBHelper
    {
        #region Properties
        private static string Id = "@Id";
        private static string PaymentId = "@PaymentId";
        private static string Error = "@Error";
        #endregion

        #region methods

        /// <summary>
        /// Looks up by the Guid key; the select procedure's single result is returned as is.
        /// </summary>
        public static BenefitError GetBenefitError(Guid id)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", id);
            BenefitError result = DataAccessDapper.SelectSingleObject<BenefitError>(true, Procedures.solranex_SelectBenefitError.ToString(), queryParameters);
            return result;
        }

        /// <summary>
        /// A null entity returns -1 without a database call. Otherwise the insert's scalar goes
        /// through Convert.ToInt64, so the returned long is not the entry's Guid Id.
        /// </summary>
        public static long SaveBenefitError(BenefitError entity)
        {
            long benefitErrorInserted = -1;
            if (entity != null)
            {

                var queryParameters = WrapeObjectInsert(entity);
                object benefitErrorInsertedObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BenefitErrorInsert.ToString(), queryParameters);
                benefitErrorInserted = Convert.ToInt64(benefitErrorInsertedObject);

            }
            return benefitErrorInserted;
        }

        /// <summary>
        /// Id is part of the insert, so the caller has to set it before calling SaveBenefitError.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BenefitError objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(Id, objectModel.Id);
            queryParameters.Add(PaymentId, objectModel.PaymentId);
            queryParameters.Add(Error, objectModel.Error);
            return queryParameters;
        }

        #endregion

    }
}
