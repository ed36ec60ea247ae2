/*
 * Saves and reads terminal model rows through stored procedures called via DataAccessDapper, each
 * method first packing its arguments into a Dapper DynamicParameters bag. Both reads call the same
 * select procedure and differ only in the model name passed: the single lookup sends a
 * caller-supplied name with a null id, and the list query sends null for both. SaveTerminalModel
 * chooses update or insert from the entity's Id and builds the matching parameter set through one
 * of two private wrapper methods.
 */
using System;
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
namespace SOLRANEX.DBHelper
{
   public class TerminalModelDBHelper
    {
        /// <summary>
        /// Parameter names used only by the two private wrapper methods; the read methods write the
        /// same names as string literals.
        /// </summary>
        private static string Id = "@Id";
        private static string ModelName = "@ModelName";
        private static string TerminalTemplate_Id = "@TerminalTemplate_Id";
        private static string TerminalTypeId = "@TerminalTypeId";
        public static TerminalModel GetTerminalModel(string modelName)
        {
            int? id = null;
            
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@ModelName", modelName);
            
            // The first argument is true for every read in this class and false for every write.
            TerminalModel entity = DataAccessDapper.SelectSingleObject<TerminalModel>(true, Procedures.solranex_TerminalModelSelect.ToString(),
                                                                         dynamicParameters);           
            return entity;
        }
        public static List<TerminalModel> GetAllTerminalModels()
        {

            int? id = null;
            // Only the null value of this variable reaches @ModelName, so its int? type has no
            // other effect.
            int? modelName = null;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@ModelName", modelName);

            List<TerminalModel> entity = DataAccessDapper.SelectList<TerminalModel>(true, Procedures.solranex_TerminalModelSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }
        /// <summary>
        /// Returns -1 when entity is null, and otherwise the procedure's scalar result converted to
        /// long.
        /// </summary>
        public static long SaveTerminalModel(TerminalModel entity)
        {
            long itemsSaved = -1;
            if (entity != null)
            {
                // Id 0 or negative means the row is new and goes to insert; for example, Id 7 goes
                // to update and Id 0 goes to insert.
                if (entity.Id > 0)
                {
                    DynamicParameters dynamicParameters = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalModelUpdate.ToString(), dynamicParameters);
                    // Convert.ToInt64 returns 0 when the scalar result is a null reference.
                    itemsSaved = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters dynamicParameters = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalModelInsert.ToString(), dynamicParameters);
                    itemsSaved = Convert.ToInt64(result);
                }             
            }
            return itemsSaved;
        }

        private static DynamicParameters WrapeObjectUpdate(TerminalModel objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add(Id, objectModel.Id);
            dynamicParameters.Add(ModelName, objectModel.ModelName);
            dynamicParameters.Add(TerminalTemplate_Id, objectModel.TerminalTemplate_Id);
            dynamicParameters.Add(TerminalTypeId, objectModel.TerminalTypeId);

            return dynamicParameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalModel objectModel)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();
            
            dynamicParameters.Add(ModelName, objectModel.ModelName);
            dynamicParameters.Add(TerminalTemplate_Id, objectModel.TerminalTemplate_Id);
            dynamicParameters.Add(TerminalTypeId, objectModel.TerminalTypeId);

            return dynamicParameters;
        }
    }
}
