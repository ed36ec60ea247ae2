using System.Data;
using System.Linq;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// MariaDB has no table-valued parameters: a list of ids (a DataTable of type dbo.MerchantIDList, one ID column)
    /// reaches a procedure as the text "1,2,3", which the procedure reads with FIND_IN_SET (no table: null). Found before Dapper's
    /// own AsTableValuedParameter by the DBHelpers, which sit in this namespace.
    /// </summary>
    public static class TableValuedParameterExtensions
    {
        public static string AsTableValuedParameter(this DataTable table, string typeName)
        {
            // Only column 0 of each row is read. Rows 4, 7 and 9 give "4,7,9", and an empty table
            // gives "".
            return table == null ? null : string.Join(",", table.Rows.Cast<DataRow>().Select(row => row[0].ToString()));
        }
    }
}
