/*
 * Loads the menu entries for a role and saves menu rows through stored procedures called via
 * DataAccessDapper. GetUserMenu maps the procedure's rows into a list of Menu. SaveMenu picks
 * update or insert from the entity's Id and builds the parameter set with one of two private
 * wrappers drawing on the shared static name fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class MenuDBHelper
    {
        /// <summary>
        /// Parameter names used by both wrappers; Dapper binds by name, so they must match the
        /// update and insert procedures' declared parameters.
        /// </summary>
        static string Id = "@Id";
        static string Controller = "@Controller";
        static string Action = "@Action";
        static string Area = "@Area";
        static string ImageURL = "@ImageURL";
        static string Title = "@Title";
        static string MenuId = "@MenuId";
        static string IsDeleted = "@IsDeleted";

        public static List<Menu> GetUserMenu(string role)
        {
            DynamicParameters parameters = new DynamicParameters();

            // The role string is the only filter sent to the menu procedure.
            parameters.Add("@Role", role);

            var result = DataAccessDapper.SelectList<Menu>(true, Procedures.solranex_UserMenu.ToString(), parameters);

            return result;
        }

        public static long SaveMenu(Menu entity)
        {
            // Stays -1 for a null entity without a database call; otherwise holds the procedure's
            // scalar as a long, a null scalar becoming 0.
            long newMenu = -1;
            if (entity != null)
            {
                // Id above zero updates that row; a new Menu with Id 0 is inserted.
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MenuUpdate.ToString(), parameters);
                    newMenu = Convert.ToInt64(result);
                }
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MenuInsert.ToString(), parameters);
                    newMenu = Convert.ToInt64(result);
                }
            }
            return newMenu;
        }

        private static DynamicParameters WrapeObjectUpdate(Menu objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(Controller, objectModel.Controller);
            p.Add(Action, objectModel.Action);
            p.Add(Area, objectModel.Area);
            // The ImageUrl property is sent under the @ImageURL parameter name.
            p.Add(ImageURL, objectModel.ImageUrl);
            p.Add(Title, objectModel.Title);
            p.Add(MenuId, objectModel.MenuId);
            // IsDeleted is sent on both insert and update, so every save also writes the row's
            // deleted flag.
            p.Add(IsDeleted, objectModel.IsDeleted);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(Menu objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Controller, objectModel.Controller);
            p.Add(Action, objectModel.Action);
            p.Add(Area, objectModel.Area);
            p.Add(ImageURL, objectModel.ImageUrl);
            p.Add(Title, objectModel.Title);
            p.Add(MenuId, objectModel.MenuId);
            p.Add(IsDeleted, objectModel.IsDeleted);
            return p;
        }
    }
}
