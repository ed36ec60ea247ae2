using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using SOLRANEX.Data;
using Dapper;
using Common.DbPropertyLayer;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the IssuancePlaceOffice
    /// </summary>
    public class IssuancePlaceOfficeDBHelper
    {
        /// <summary>
        /// Select all objects from database
        /// </summary>
        /// <returns>a list of objects of type IssuancePlaceOffice</returns>
        public static List<IssuancePlaceOffice> GetIssuancePlaceOffice()
        {
            // Returns every issuance place office row. No parameters are sent, so there is no
            // filter or paging.
            List<IssuancePlaceOffice> retValue = DataAccessDapper.SelectList<IssuancePlaceOffice>(true, Procedures.solranex_IssuancePlaceOfficeSelectAll.ToString());
            return retValue;
        }

    }
}
