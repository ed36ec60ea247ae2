/*
 * Loads one communication message format by its integer id through a single select procedure.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class CommunicationMessageFormatDBHelper
    {
        private static string Id = "@Id";
        private static string Name = "@Name";
        private static string Label = "@Label";
        private static string MessageTypeId = "@MessageTypeId";

        public static CommunicationMessageFormat GetCommunicationMessageFormat(int id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            CommunicationMessageFormat communicationMessageFormat = DataAccessDapper.SelectSingleObject<CommunicationMessageFormat>(true, Procedures.solranex_CommunicationMessageFormatSelect.ToString(), p);
            return communicationMessageFormat;
        }
    }
}
