/*
 * Reads and saves parameter records through stored procedures using Dapper. Both read overloads
 * call the same select procedure with the same two named values. They differ only in whether the
 * configuration profile id is null or set, and the reference id is always null. SaveParameter
 * picks the update or insert procedure from the entity's reference id, builds the named values
 * with one of two private wrappers that share the static name fields, and converts the scalar
 * result to a long.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class ParametersDBHelper
    {
        /// <summary>
        /// Sends null for both the reference id and the configuration profile id, so the select
        /// procedure receives no value for either.
        /// </summary>
        public static List<Parameter> GetAllParameters()
        {
            int? refrenceId = null;
            int? configurationProfileId = null;
            var p = new DynamicParameters();
            p.Add("@RefrenceId", refrenceId);
            p.Add("@ConfigurationProfileId", configurationProfileId);

            var objModel = DataAccessDapper.SelectList<Parameter>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_ParametersSelect.ToString()
               , p);

            return objModel;
        }

        /// <summary>
        /// Makes the same call as the parameterless overload, except that the given profile id is
        /// passed instead of null; the reference id stays null.
        /// </summary>
        public static List<Parameter> GetAllParameters(int configurationProfileId)
        {
            int? refrenceId = null;
            var p = new DynamicParameters();
            p.Add("@RefrenceId", refrenceId);
            p.Add("@ConfigurationProfileId", configurationProfileId);

            var objModel = DataAccessDapper.SelectList<Parameter>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_ParametersSelect.ToString()
               , p);

            return objModel;
        }

        /// <summary>
        /// Returns -1 for a null entity without touching the database. A RefrenceId above zero goes
        /// to the update procedure, and zero or a negative value goes to insert. The procedure's
        /// scalar result is converted with Convert.ToInt64, so a null result gives 0 and a value
        /// that cannot be converted throws.
        /// </summary>
        public static long SaveParameter(Parameter entity)
        {
            var value = (long)-1;
            if (entity != null)
            {
                if (entity.RefrenceId > 0)
                {
                    var p = WrapeObjectUpdate(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParametersUpdate.ToString(),
                        p);

                    value = Convert.ToInt64(iValue);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParametersInsert.ToString(),
                        p);
                    value = Convert.ToInt64(iValue);
                }
            }

            return value;
        }

        /// <summary>
        /// These named values are shared by both wrappers. Each string must match a parameter name
        /// of the update or insert procedure, including its spelling.
        /// </summary>
        static string RefrenceId = "@RefrenceId";
        static string Name = "@Name";
        static string Label = "@Label";
        static string Required = "@Required";
        static string Type = "@Type";
        static string Properites = "@Properites";
        static string isMulti = "@isMulti";
        static string DisplayOrder = "@DisplayOrder";
        static string isTerminalSpecific = "@isTerminalSpecific";
        static string ParamtersUITabId = "@ParamtersUITabId";
        static string ParamterID = "@ParamterID";
        static string Description = "@Description";

        /// <summary>
        /// Adds all twelve named values, the reference id first, so the update procedure receives
        /// the id of the existing row along with the new values.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Parameter objectModel)
        {
            var p = new DynamicParameters();
            p.Add(RefrenceId, objectModel.RefrenceId);
            p.Add(Name, objectModel.Name);
            p.Add(Label, objectModel.Label);
            p.Add(Required, objectModel.Required);
            p.Add(Type, objectModel.Type);
            p.Add(Properites, objectModel.Properites);
            p.Add(isMulti, objectModel.IsMulti);
            p.Add(DisplayOrder, objectModel.DisplayOrder);
            p.Add(isTerminalSpecific, objectModel.IsTerminalSpecific);
            p.Add(ParamtersUITabId, objectModel.ParamtersUiTabId);
            p.Add(ParamterID, objectModel.ParamterId);
            p.Add(Description, objectModel.Description);
            return p;
        }

        /// <summary>
        /// Adds the same eleven values as the update wrapper but leaves out the reference id, which
        /// on this path is zero or negative anyway.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Parameter objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Name, objectModel.Name);
            p.Add(Label, objectModel.Label);
            p.Add(Required, objectModel.Required);
            p.Add(Type, objectModel.Type);
            p.Add(Properites, objectModel.Properites);
            p.Add(isMulti, objectModel.IsMulti);
            p.Add(DisplayOrder, objectModel.DisplayOrder);
            p.Add(isTerminalSpecific, objectModel.IsTerminalSpecific);
            p.Add(ParamtersUITabId, objectModel.ParamtersUiTabId);
            p.Add(ParamterID, objectModel.ParamterId);
            p.Add(Description, objectModel.Description);
            
            return p;
        }
    }
}
