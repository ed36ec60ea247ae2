using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using SOLRANEX.Data;
using Dapper;
using Common.DbPropertyLayer;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the Governorate
    /// </summary>
    public class GovernorateDBHelper
    {
        /// <summary>
        /// Select all objects from database
        /// </summary>
        /// <returns>a list of objects of type Governorate</returns>
        public static List<Governorate> GetGovernorate()
        {
            // Returns every governorate row. The procedure takes no parameters, so nothing is
            // filtered or paged.
            List<Governorate> retValue = DataAccessDapper.SelectList<Governorate>(true, Procedures.solranex_GovernorateSelectAll.ToString());
            return retValue;
        }

    }
}
