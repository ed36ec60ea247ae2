/*
 * Reads and saves parameter list values through stored procedures using Dapper. The read passes a
 * null id to the select procedure. The save routes by Id to the update or insert procedure, builds
 * the named values with one of two wrappers over the shared name fields, and returns the scalar
 * result as a long.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class ParamterListValuesDBHelper
    {
        public static List<ParamterListValue> GetAllParamterListValues()
        {
            int? id = null;

            var p = new DynamicParameters();
            p.Add("@Id", id);

            var objModel = DataAccessDapper.SelectList<ParamterListValue>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_ParamterListValuesSelect.ToString()
               , p);

            return objModel;
        }

        /// <summary>
        /// A null entity returns -1 with no database call. An Id greater than zero updates, and
        /// zero or below inserts. For example, an entity with Id 0 goes to
        /// solranex_ParamterListValuesInsert, and its return value is that procedure's scalar
        /// converted to long, with null becoming 0.
        /// </summary>
        public static long SaveParamterListValue(ParamterListValue entity)
        {
            var value = (long)-1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParamterListValuesUpdate.ToString(),
                        p);

                    value = Convert.ToInt64(iValue);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParamterListValuesInsert.ToString(),
                        p);
                    value = Convert.ToInt64(iValue);
                }
            }

            return value;
        }

        /// <summary>
        /// These parameter names are used by both wrappers and must match the procedure parameter
        /// names exactly.
        /// </summary>
        static string Id = "@Id";
        static string ParameterId = "@ParameterId";
        static string Value = "@Value";
        static string Label = "@Label";

        private static DynamicParameters WrapeObjectUpdate(ParamterListValue objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ParameterId, objectModel.ParameterId);
            p.Add(Value, objectModel.Value);
            p.Add(Label, objectModel.Label);

            return p;
        }

        private static DynamicParameters WrapeObjectInsert(ParamterListValue objectModel)
        {
            var p = new DynamicParameters();
            p.Add(ParameterId, objectModel.ParameterId);
            p.Add(Value, objectModel.Value);
            p.Add(Label, objectModel.Label);

            return p;
        }
    }
}
