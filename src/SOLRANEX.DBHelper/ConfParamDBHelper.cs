/*
 * Reads, searches and saves bank configuration parameters stored as key/value rows, plus one call
 * that updates a merchant id range for a bank. All database work goes through DataAccessDapper
 * with Dapper DynamicParameters and procedure names taken from Procedures enum members via
 * ToString. SaveConfParameter chooses update or insert from the entity's Id and builds its
 * parameters with two private wrappers that share the static name fields; the read methods write
 * their parameter names inline instead.
 */
using SOLRANEX.Data;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Common.Message.ConfParamaterMessages;
using Dapper;
using Common.Constants;
using System;

namespace SOLRANEX.DBHelper
{
    public class ConfParamDBHelper
    {
        /// <summary>
        /// Names used only by the two wrappers; each must match the update or insert procedure, and
        /// the insert wrapper sends all but Id.
        /// </summary>
        private static string Id = "@Id";
        private static string BankId = "@BankId";
        private static string ParamKey = "@ParamKey";
        private static string ParamValue = "@ParamValue";
        private static string IsSystem = "@IsSystem";
        private static string IsEncrypted = "@IsEncrypted";
        private static string Description = "@Description";

        /// <summary>
        /// Get ConfParameter by Id
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Common.DbPropertyLayer.ConfParameter</returns>
        public static ConfParameter GetConfParameter(long id)
        {
            var p = new DynamicParameters();
            // Same procedure as GetAllConfParameters, but here a concrete id is sent and a single
            // object is read back.
            p.Add("@Id", id);


            var retrievedResult = DataAccessDapper.SelectSingleObject<ConfParameter>(true
                                                                        , Procedures.solranex_ConfParameterSelect.ToString()
                                                                        , p);

            return retrievedResult;
        }
         /// <summary>
        /// Get Conf Param by Key
        /// </summary>
        /// <param name="id">The BankId.</param>
        /// <param name="paramKey">The ParamKey.</param>
        /// <returns>Common.DbPropertyLayer.ConfParameter</returns>
        public static ConfParameter GetConfParameterByParamKey(long id, string paramKey)
        {
            var p = new DynamicParameters();
            // Both values are sent under lowercase names, @id and @paramKey, which the procedure
            // must accept.
            p.Add("@id", id);
            p.Add("@paramKey", paramKey);


            var retrievedResult = DataAccessDapper.SelectSingleObject<ConfParameter>(true
                                                                        , Procedures.solranex_ConfParameterSelectByparamKey.ToString()
                                                                        , p);

            return retrievedResult;
        }
        /// <summary>
        /// Get all Configuration parameters
        /// </summary>

        public static List<ConfParameter> GetAllConfParameters()
        {
            // A typed null long? is sent as @Id to the same select procedure GetConfParameter
            // uses, and every row it returns is read into the list.
            long? Id = null;
            var p = new DynamicParameters();
            p.Add("@Id", Id);

            var retrievedResult = DataAccessDapper.SelectList<ConfParameter>
                                                                        (true
                                                                        , Procedures.solranex_ConfParameterSelect.ToString()
                                                                        , p);

            return retrievedResult;
        }

        /// <summary>
        ///     Saving ConfParameter
        /// </summary>
        public static long SaveConfParameter(ConfParameter entity)
        {
            // This local Id hides the static "@Id" field here and holds the result; a null entity
            // returns -1 with no database call.
            long Id = -1;
            if (entity != null)
            {
                // Only a positive Id updates; 0 or any negative Id inserts. The scalar from either
                // procedure becomes the result through Convert.ToInt64, which gives 0 for a null
                // scalar.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfParameterUpdate.ToString(), p);
                    Id = Convert.ToInt64(obj);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfParameterInsert.ToString(), p);

                    Id = Convert.ToInt64(obj);
                }
            }
            return Id;
        }


        ///  <summary>
        /// Search Conf Param
        ///  </summary>
        public static List<SearchConfParameter> SearchConfParam(SearchConfParamReq request)
        {

            var p = new DynamicParameters();

            // The interpolated strings have no holes, so each is a plain parameter name; every
            // request field is passed as is, with no defaults or checks, and a null request throws
            // NullReferenceException here.
            p.Add($"@DisplayLength", request.DisplayLength);
            p.Add($"@DisplayStart", request.DisplayStart);
            p.Add($"@SortCol", request.SortCol);
            p.Add($"@SortDir", request.SortDir);
            p.Add($"@ParamKey", request.ParamKey);
            p.Add($"@ParamValue", request.ParamValue);
            p.Add($"@SystemConfig", request.SystemConfig);
            p.Add($"@BankId", request.BankId);

            var response = DataAccessDapper.SelectList<SearchConfParameter>(true
                                                                        , Procedures.solranex_ConfParameterSearch.ToString()
                                                                        , p);
            return response;
        }

        /// <summary>
        /// Update MerchantIds Range
        /// </summary>
        public static bool UpdateMerchantIdsRange(long bankId)
        {

            var p = new DynamicParameters();

            // Only the bank id is sent; the bool returned is whatever ExecuteNoneQuery reports for
            // the update procedure.
            p.Add($"@bankId", bankId);
           
            return DataAccessDapper.ExecuteNoneQuery(false
                                                                        , Procedures.solranex_ConfParameterUpdate_MerchantIdsRange.ToString()
                                                                        , p);
        }

        /// <summary>
        /// Wrape ConfParameter for Update
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(ConfParameter objectModel)
        {
            DynamicParameters oParameters = new DynamicParameters();
            oParameters.Add(Id, objectModel.Id);
            oParameters.Add(BankId, objectModel.BankId);
            oParameters.Add(ParamKey, objectModel.ParamKey);
            oParameters.Add(ParamValue, objectModel.ParamValue);
            // IsSystem and IsEncrypted are copied as they stand on the entity; nothing in this
            // method encrypts ParamValue.
            oParameters.Add(IsSystem, objectModel.IsSystem);
            oParameters.Add(IsEncrypted, objectModel.IsEncrypted);
            oParameters.Add(Description, objectModel.Description);


            return oParameters;
        }

        /// <summary>
        /// Wrape ConfParameter for insert
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(ConfParameter objectModel)
        {
            // Leaves out @Id, so the insert call carries no key.
            DynamicParameters oParameters = new DynamicParameters();
            oParameters.Add(BankId, objectModel.BankId);
            oParameters.Add(ParamKey, objectModel.ParamKey);
            oParameters.Add(ParamValue, objectModel.ParamValue);
            oParameters.Add(IsSystem, objectModel.IsSystem);
            oParameters.Add(IsEncrypted, objectModel.IsEncrypted);
            oParameters.Add(Description, objectModel.Description);

            return oParameters;
        }
    }
}
