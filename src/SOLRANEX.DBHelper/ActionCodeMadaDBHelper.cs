/*
 * Loads every ActionCodeMada row by running the select-all stored procedure through
 * DataAccessDapper with no parameters, returning the mapped list.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class ActionCodeMadaDBHelper
    {
        public static List<ActionCodeMada> GetAllActionCodeMada()
        {
            List<ActionCodeMada> lst = DataAccessDapper.SelectList<ActionCodeMada>(true, Procedures.solranex_ActionCodeMadaSelectAll.ToString());
            return lst;
        }
    }
}
