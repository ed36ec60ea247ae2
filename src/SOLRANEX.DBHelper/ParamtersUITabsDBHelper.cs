/*
 * Reads and saves parameter UI tabs through stored procedures using Dapper. The single and list
 * reads call the same select procedure: the single read passes the given id and takes one object,
 * while the list read passes null and takes the whole list returned. Saves route by Id to the
 * update or insert procedure. The scalar result comes back as a long, or as -1 for a null entity.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class ParamtersUITabsDBHelper
    {
        /// <summary>
        /// Uses the same procedure as GetAllParamtersUITabs but with a concrete id, and asks
        /// SelectSingleObject for one ParamterUiTab rather than a list.
        /// </summary>
        public static ParamterUiTab GetParamtersUITab(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var objModel = DataAccessDapper.SelectSingleObject<ParamterUiTab>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_ParamtersUITabsSelect.ToString()
               , p);

            return objModel;
        }

        public static List<ParamterUiTab> GetAllParamtersUITabs()
        {
            int? id = null;

            var p = new DynamicParameters();
            p.Add("@Id", id);
            var objModel = DataAccessDapper.SelectList<ParamterUiTab>(true,
               //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
               Procedures.solranex_ParamtersUITabsSelect.ToString()
               , p);

            return objModel;
        }

        /// <summary>
        /// An Id above zero goes to update and anything else goes to insert. Convert.ToInt64 turns
        /// a null scalar into 0, while a null entity short-circuits to -1.
        /// </summary>
        public static long SaveParamtersUITab(ParamterUiTab entity)
        {
            var value = (long)-1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParamtersUITabsUpdate.ToString(),
                        p);

                    value = Convert.ToInt64(iValue);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);

                    var iValue = DataAccessDapper.ExecuteScalar(false,
                        //Must Exist In Procedures Enum, Add Name in Enum in sequencially also.
                        Procedures.solranex_ParamtersUITabsInsert.ToString(),
                        p);
                    value = Convert.ToInt64(iValue);
                }
            }

            return value;
        }

        /// <summary>
        /// These names are shared by both wrappers below, so renaming one changes the parameter
        /// name sent to both procedures.
        /// </summary>
        static string Id = "@Id";
        static string TabName = "@TabName";
        static string TabTitle = "@TabTitle";
        static string DisplayOrder = "@DisplayOrder";

        private static DynamicParameters WrapeObjectUpdate(ParamterUiTab objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(TabName, objectModel.TabName);
            p.Add(TabTitle, objectModel.TabTitle);
            p.Add(DisplayOrder, objectModel.DisplayOrder);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(ParamterUiTab objectModel)
        {
            var p = new DynamicParameters();
            p.Add(TabName, objectModel.TabName);
            p.Add(TabTitle, objectModel.TabTitle);
            p.Add(DisplayOrder, objectModel.DisplayOrder);
            return p;
        }
    }
}
