/*
 * Lists and saves file categories through stored procedures, with Dapper parameters that carry
 * only an Id and a Name. The save method uses the entity's Id to decide between update and insert.
 * Private builders supply the parameters, and the insert sends only the name.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using Dapper;
using Common.Constants;
using System.Data;

namespace SOLRANEX.DBHelper
{
   public class FileCategoriesDBHelper
    {
        private static string Id = "@Id";
        private static string Name = "@Name";
        
        public static List<FileCategory> GetAllFileCategories()
        {
            // This local Id hides the static field Id for the rest of the method, so the name
            // comes from the literal "@Id" and the value is a null int?.
            int? Id = null;
            var pm = new DynamicParameters();
            pm.Add("@Id", Id);


            var returnValue = DataAccessDapper.SelectList<FileCategory>(true, Procedures.solranex_FileCategoriesSelect.ToString(), pm);
            return returnValue;
        }




        public static long SaveFileCategories(FileCategory entity)
        {
            // -1 comes back for a null entity with no call made. Otherwise the scalar is converted
            // to long, and a null scalar becomes 0.
            long returnValue = -1;
            if (entity != null)
            {
                // Id 3 runs the update with @Id and @Name; an Id of 0 or below runs the insert
                // with @Name alone.
                if (entity.Id > 0)
                {
                    var pm = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_FileCategoriesUpdate.ToString(), pm);
                    returnValue = Convert.ToInt64(result);
                }
                else
                {
                    var pm = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_FileCategoriesInsert.ToString(), pm);
                    returnValue = Convert.ToInt64(result);

                }
            }

            return returnValue;
        }

        private static DynamicParameters WrapeObjectUpdate(FileCategory objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(Id, objectModel.Id, null, ParameterDirection.Input);
            pm.Add(Name, objectModel.Name, null, ParameterDirection.Input);


            return pm;
        }
        private static DynamicParameters WrapeObjectInsert(FileCategory objectModel)
        {
            var pm = new DynamicParameters();      
            pm.Add(Name, objectModel.Name, null, ParameterDirection.Input);

            return pm;
        }


    }
}
