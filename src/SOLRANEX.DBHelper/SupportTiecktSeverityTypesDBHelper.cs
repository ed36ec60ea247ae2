/*
 * Loads all support ticket severity types and saves one through stored procedures. Saving updates
 * when the entity's Id is positive and inserts otherwise. Either way it returns the procedure's
 * scalar as a long, or -1 for a null entity. The private wrap methods build the two parameter
 * sets, and only the update set includes the Id.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using System.Collections.Generic;
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;

    using Dapper;
    using Common.Constants;
    using Common.DbPropertyLayer;

    public class SupportTiecktSeverityTypesDBHelper
    {
        private static string Id = "@Id";
        private static string Name = "@Name";

        public static List<SupportTiecktSeverityType> GetAllSupportTiecktSeverityTypes()
        {
            int? id = null;//All 

            DynamicParameters p = new DynamicParameters();
            // Here the select procedure gets a null "@Id", not a particular key.
            p.Add("@Id", id);

            var searchedItems = DataAccessDapper.SelectList<SupportTiecktSeverityType>(true, Procedures.solranex_SupportTiecktSeverityTypesSelect.ToString(), p);
            return searchedItems;
        }

        public static long SaveSupportTiecktSeverityType(SupportTiecktSeverityType entity)
        {
            long result = -1;
            // For a null entity nothing is called and -1 is returned.
            if (entity != null)
            {
                // If the Id is zero or negative, the entity goes to the insert procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SupportTiecktSeverityTypesUpdate.ToString(), p);
                    // Convert.ToInt64 turns a null scalar into 0.
                    result = Convert.ToInt64(rID);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SupportTiecktSeverityTypesInsert.ToString(), p);
                    result = Convert.ToInt64(rID);
                }
            }

            return result;
        }
        private static DynamicParameters WrapeObjectUpdate(SupportTiecktSeverityType objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(Name, objectModel.Name);

            return p;
        }
        /// <summary>
        /// Only the Name is sent; the insert procedure's scalar becomes
        /// SaveSupportTiecktSeverityType's result.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SupportTiecktSeverityType objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Name, objectModel.Name);

            return p;
        }
    }
}
