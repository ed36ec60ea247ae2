/*
 * Holds only @-prefixed parameter name strings for a message type id, name and label.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class CommuncationMessageTypeDBHelper
    {
        private static string Id = "@Id";
        private static string Name = "@Name";
        private static string Label = "@Label";
    }
}
