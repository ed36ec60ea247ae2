/*
 * Holds parameter names and two private builders that turn a RoleMenu into Dapper parameters for
 * updating or inserting a role-to-menu row.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Common.Message;
using System.Linq;
using Common.Constants;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class RoleMenuDBHelper
    {
       
        /// <summary>
        /// Both builders share these names, so their parameter names always match.
        /// </summary>
        static string Id = "@Id";
        static string RoleId = "@RoleId";
        static string MenuId = "@MenuId";
        static string Order = "@Order";

        private static DynamicParameters WrapeObjectUpdate(RoleMenu objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(RoleId, objectModel.RoleId);
            p.Add(MenuId, objectModel.MenuId);
            p.Add(Order, objectModel.Order);
            return p;

        }


        private static DynamicParameters WrapeObjectInsert(RoleMenu objectModel)
        {
            var p = new DynamicParameters();
            p.Add(RoleId, objectModel.RoleId);
            p.Add(MenuId, objectModel.MenuId);
            p.Add(Order, objectModel.Order);
            return p;

        }
    }
}
