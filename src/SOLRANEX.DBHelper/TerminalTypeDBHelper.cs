/*
 * Looks up terminal types through one select procedure, sending @Id, @TypeName and
 * @InvetoryAllowed on every call. The two GetTerminalType overloads each set one key and pass null
 * for the other. GetAllTerminalTypes passes null for both keys and returns a list. The nullable
 * invetoryAllowed flag is passed through unchanged by all three methods.
 */
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
namespace SOLRANEX.DBHelper
{
   public class TerminalTypeDBHelper
    {
        /// <summary>
        /// These name fields are not read by any method shown here; each call writes its parameter
        /// names as literals.
        /// </summary>
        private static string Id = "@Id";
        private static string TypeName = "@TypeName";
        private static string TerminalTemplate_Id = "@TerminalTemplate_Id";
        public static TerminalType GetTerminalType(long id, bool? invetoryAllowed)
        {
            string typeName = null;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@TypeName", typeName);
            dynamicParameters.Add("@InvetoryAllowed", invetoryAllowed);

            TerminalType entity = DataAccessDapper.SelectSingleObject<TerminalType>(true, Procedures.solranex_TerminalTypeSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }
        public static TerminalType GetTerminalType(string typeName, bool? invetoryAllowed)
        {
            int? id = null;
            DynamicParameters dynamicParameters = new DynamicParameters();
            
            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@TypeName", typeName);
            dynamicParameters.Add("@InvetoryAllowed", invetoryAllowed);
            
            TerminalType entity = DataAccessDapper.SelectSingleObject<TerminalType>(true, Procedures.solranex_TerminalTypeSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }

        public static List<TerminalType> GetAllTerminalTypes(bool? invetoryAllowed)
        {
            int? id = null;
            int? typeName = null;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("@Id", id);
            dynamicParameters.Add("@TypeName", typeName);
            dynamicParameters.Add("@InvetoryAllowed", invetoryAllowed);

            List<TerminalType> entity = DataAccessDapper.SelectList<TerminalType>(true, Procedures.solranex_TerminalTypeSelect.ToString(),
                                                                         dynamicParameters);
            return entity;
        }
    }
}
