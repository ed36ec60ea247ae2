/*
 * Reads, deletes and saves aggregator account rows through stored procedures, with every call
 * going through the DataAccessDapper helper and a Dapper DynamicParameters bag.
 * SaveAggregatorAccount picks update or insert from the entity's Id and hands the entity to one of
 * two private wrappers, which share the static parameter-name fields below. Each stored procedure
 * is named by calling ToString on a Procedures enum member, so the member name must equal the
 * procedure name.
 */
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Common.Message.AggregatorAccountMessages;
using Dapper;
using System;
using Common.Constants;
using Framework.Definitions;

namespace SOLRANEX.DBHelper
{
    public class AggregatorAccountDBHelper
    {
        /// <summary>
        /// Parameter names shared by both wrappers; each must match a parameter of the update or
        /// insert procedure, and renaming one here renames it in both calls.
        /// </summary>
        private static string Id = "@Id";
        private static string ContractRefNum = "@ContractRefNum";
        private static string ContractDate = "@ContractDate";
        private static string Currency = "@Currency";
        private static string MerchantServiceFee = "@MerchantServiceFee";
        private static string TransactionFeePOS = "@TransactionFeePOS";
        private static string TransactionFeeECommerce = "@TransactionFeeECommerce";
        private static string AggregatorTypeId = "@AggregatorTypeId";


        /// <summary>
        /// Get AggregatorAccount by Id
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Common.DbPropertyLayer.AggregatorAccount</returns>
        public static AggregatorAccount GetAggregatorAccount(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            // The first argument is true for the read calls in this document and false for the
            // write calls; what it switches is decided inside DataAccessDapper.
            var retrievedResult = DataAccessDapper.SelectSingleObject<AggregatorAccount>(true
                                                                        , Procedures.solranex_AggregatorAccountSelect.ToString()
                                                                        , p);

            return retrievedResult;
        }

        /// <summary>
        ///     Delete AggregatorAccount
        /// </summary>
        /// <param name="id">The id.</param>
        public static bool DeleteAggregatorAccount(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            return DataAccessDapper.ExecuteNoneQuery(false
                                                    , Procedures.solranex_AggregatorAccountDelete.ToString()
                                                    , p);
        }


        /// <summary>
        ///     Saving AggregatorAccount
        /// </summary>
        public static long SaveAggregatorAccount(AggregatorAccount entity)
        {
            // This local Id hides the static "@Id" field inside this method and holds the result;
            // -1 is returned unchanged when entity is null, with no database call.
            long Id = -1;
            if (entity != null)
            {
                // Only a positive Id counts as existing: Id 7 goes to the update procedure, while
                // 0 or -5 goes to insert.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AggregatorAccountUpdate.ToString(), p);
                    // Convert.ToInt64 turns the scalar into the result; a null scalar becomes 0,
                    // so callers can get 0 as well as -1 or a real key.
                    Id = Convert.ToInt64(obj);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AggregatorAccountInsert.ToString(), p);

                    Id = Convert.ToInt64(obj);
                }
            }
            return Id;
        }



        /// <summary>
        /// Wrape AggregatorAccount for Update
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(AggregatorAccount objectModel)
        {
            DynamicParameters oParameters = new DynamicParameters();
            oParameters.Add(Id, objectModel.Id);
            oParameters.Add(ContractRefNum, objectModel.ContractRefNum);
            oParameters.Add(ContractDate, objectModel.ContractDate);
            oParameters.Add(Currency, objectModel.Currency);
            oParameters.Add(MerchantServiceFee, objectModel.MerchantServiceFee);
            oParameters.Add(TransactionFeePOS, objectModel.TransactionFeePOS);
            oParameters.Add(TransactionFeeECommerce, objectModel.TransactionFeeECommerce);
            oParameters.Add(AggregatorTypeId, objectModel.AggregatorTypeId);

            return oParameters;
        }


        /// <summary>
        /// Wrape AggregatorAccount for insert
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AggregatorAccount objectModel)
        {
            // Same as the update wrapper minus @Id, so the insert procedure gets no key and the
            // scalar it returns becomes the saved id.
            DynamicParameters oParameters = new DynamicParameters();
            oParameters.Add(ContractRefNum, objectModel.ContractRefNum);
            oParameters.Add(ContractDate, objectModel.ContractDate);
            oParameters.Add(Currency, objectModel.Currency);
            oParameters.Add(MerchantServiceFee, objectModel.MerchantServiceFee);
            oParameters.Add(TransactionFeePOS, objectModel.TransactionFeePOS);
            oParameters.Add(TransactionFeeECommerce, objectModel.TransactionFeeECommerce);
            oParameters.Add(AggregatorTypeId, objectModel.AggregatorTypeId);

            return oParameters;
        }
    }
}
