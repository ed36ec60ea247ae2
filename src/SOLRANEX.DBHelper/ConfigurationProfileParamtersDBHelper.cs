/*
 * Reads and writes the values stored for one configuration profile through stored procedures
 * called by DataAccessDapper. Reads look values up by profile id, either a single value by
 * parameter name or every value of the profile. Saving picks update or insert from the entity's Id
 * and builds the matching parameter set from the shared name fields. The update set carries @Id
 * and the insert set does not, so a new row's id comes back only as the procedure's scalar result.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class ConfigurationProfileParamtersDBHelper
    {

        /// <summary>
        /// Parameter names shared by both wrappers, so update and insert send the same name for the
        /// same column.
        /// </summary>
        private static string Id = "@Id";
        private static string ConfigurationProfileId = "@ConfigurationProfileId";
        private static string ParameterId = "@ParameterId";
        private static string ParamterValue = "@ParamterValue";
        private static string ColoumnID = "@ColoumnID";
        private static string RowID = "@RowID";


        // select
        public static ConfigurationProfileParamter GetConfigurationProfileParamter(int configurationProfileId, ConfigParametersEnum param)
        {
            var p = new DynamicParameters();
            p.Add("@ConfigurationProfileId", configurationProfileId);
            // The enum is sent as its member name, so the value is looked up by that text and not
            // by the enum's number.
            p.Add("@ParamName", param.ToString());
            var result = DataAccessDapper.SelectSingleObject<ConfigurationProfileParamter>(true, Procedures.solranex_ConfProfileParamSelectByName.ToString(), p);
            return result;
        }
        public static List<ConfigurationProfileParamter> GetAllConfigurationProfileParamters(int configurationProfileId)
        {
            var p = new DynamicParameters();
            // @Id is passed explicitly as null next to the profile id, so the select procedure
            // receives both names even when listing a whole profile.
            p.Add("@Id", null);
            p.Add("@ConfigurationProfileId", configurationProfileId);
            var result = DataAccessDapper.SelectList<ConfigurationProfileParamter>(true, Procedures.solranex_ConfigurationProfileParamtersSelect.ToString(), p);
            return result;

        }
        //Delete

        public static bool DeleteConfigurationProfileParamter(ConfigurationProfileParamter entity)
        {
            var p = new DynamicParameters();
            // Only the Id reaches the delete procedure and the other fields are ignored; a null
            // entity throws here before any database call.
            p.Add("@Id", entity.Id);
            var result = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_ConfigurationProfileParamtersDelete.ToString(), p);
            return result;

        }

        //Save[Update-Insert]
        public static long SaveConfigurationProfileParamter(ConfigurationProfileParamter entity)
        {

            // Returned unchanged when entity is null, so -1 tells the caller nothing was written.
            long Id = -1;
            if (entity != null)
            {
                // A positive Id means an existing row; 0 or a negative Id is treated as new and
                // inserted.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    Object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfigurationProfileParamtersUpdate.ToString(), p);
                    // The procedure's scalar result becomes the returned id; Convert.ToInt64 turns
                    // a null result into 0.
                    Id = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    Object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfigurationProfileParamtersInsert.ToString(), p);
                    Id = Convert.ToInt64(result);
                }
            }

            return Id;
        }

        //Wrapers

        private static DynamicParameters WrapeObjectUpdate(ConfigurationProfileParamter objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ConfigurationProfileId, objectModel.ConfigurationProfileId);
            p.Add(ParameterId, objectModel.ParameterId);
            p.Add(ParamterValue, objectModel.ParamterValue);
            p.Add(ColoumnID, objectModel.ColoumnId);
            p.Add(RowID, objectModel.RowId);
            return p;

        }

        private static DynamicParameters WrapeObjectInsert(ConfigurationProfileParamter objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(ConfigurationProfileId, objectModel.ConfigurationProfileId);
            p.Add(ParameterId, objectModel.ParameterId);
            p.Add(ParamterValue, objectModel.ParamterValue);
            p.Add(ColoumnID, objectModel.ColoumnId);
            p.Add(RowID, objectModel.RowId);
            return p;

        }
    }
}
