/*
 * Reads every bank configuration row as a list through the select procedure, which is given no
 * parameters.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class BankConfigurationDBHelper
    {
        public static List<BankConfiguration> GetAllBankConfigurations()
        {
            return DataAccessDapper.SelectList<BankConfiguration>(true, Procedures.solranex_BankConfigurationSelect.ToString());
        }
    }
}
