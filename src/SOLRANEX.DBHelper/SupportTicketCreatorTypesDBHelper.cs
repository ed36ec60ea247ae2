/*
 * Builds Dapper parameter sets for a support ticket creator type from the shared "@Id" and "@Name"
 * names. The update set carries both Id and Name, and the insert set carries only Name.
 */
namespace SOLRANEX.DBHelper
{
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;

    using Dapper;
    using Common.Constants;
    using Common.DbPropertyLayer;

    public class SupportTicketCreatorTypesDBHelper
    {
        private static string Id = "@Id";
        private static string Name = "@Name";

        private static DynamicParameters WrapeObjectUpdate(SupportTicketCreatorType objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(Name, objectModel.Name);

            return p;
        }
        /// <summary>
        /// The Id is not sent here, only the Name.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SupportTicketCreatorType objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Name, objectModel.Name);

            return p;
        }
    }
}
