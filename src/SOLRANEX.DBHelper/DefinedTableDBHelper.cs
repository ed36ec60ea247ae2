/*
 * Reads and saves defined-table rows through named stored procedures. Parameters are built as
 * Dapper DynamicParameters and passed to DataAccessDapper. SaveDefinedTable uses the entity's Id
 * to choose between the update and insert procedures. Two private builders turn the entity into
 * parameters using the shared name fields. Reads pass true as the first DataAccessDapper argument
 * and writes pass false.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using Dapper;
using System.Data;
using System.Data.Common;
using Common.Constants;


namespace SOLRANEX.DBHelper
{
   public class DefinedTableDBHelper
    {
        /// <summary>
        /// Both builders use these parameter names, so insert and update send matching names; the
        /// select below writes the same names as literals instead.
        /// </summary>
        private static string ID = "@ID";
        private static string TableParamterId = "@TableParamterId";
        private static string ColID = "@ColID";
        private static string Name = "@Name";
        private static string Label = "@Label";

        public static List<DefinedTable> GetAllDefinedTables(int paramterId)
        {
            var pm = new DynamicParameters();
            // @ID is sent as an explicit null next to the caller's parameter id.
            pm.Add("@ID", null);
            pm.Add("@TableParamterId", paramterId);


            var returnValue = DataAccessDapper.SelectList<DefinedTable>(true, Procedures.solranex_DefinedTableSelect.ToString(), pm);
            return returnValue;
        }
        public static long SaveDefinedTable(DefinedTable entity)
        {
            // Stays -1 when entity is null and no procedure runs; otherwise it holds the
            // procedure's scalar as a long, and a null scalar becomes 0 through Convert.ToInt64.
            long returnValue = -1;
            if (entity != null)
            {
                // An Id above zero counts as an existing row: Id 7 goes to the update procedure,
                // while 0 or any negative Id goes to insert.
                if (entity.Id > 0)
                {
                    var pm = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_DefinedTableUpdate.ToString(), pm);
                    returnValue = Convert.ToInt64(result);
                }
                else
                {
                    var pm = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_DefinedTableInsert.ToString(), pm);
                    returnValue = Convert.ToInt64(result);

                }
            }

            return returnValue;
        }

        private static DynamicParameters WrapeObjectUpdate(DefinedTable objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(ID, objectModel.Id, null, ParameterDirection.Input);
            pm.Add(TableParamterId, objectModel.TableParamterId, null, ParameterDirection.Input);
            pm.Add(ColID, objectModel.ColId, null, ParameterDirection.Input);
            pm.Add(Name, objectModel.Name, null, ParameterDirection.Input);
            pm.Add(Label, objectModel.Label, null, ParameterDirection.Input);
            
            return pm;
        }
        private static DynamicParameters WrapeObjectInsert(DefinedTable objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(TableParamterId, objectModel.TableParamterId, null, ParameterDirection.Input);
            pm.Add(ColID, objectModel.ColId, null, ParameterDirection.Input);
            pm.Add(Name, objectModel.Name, null, ParameterDirection.Input);
            pm.Add(Label, objectModel.Label, null, ParameterDirection.Input);
        
            return pm;
        }
    }
}
