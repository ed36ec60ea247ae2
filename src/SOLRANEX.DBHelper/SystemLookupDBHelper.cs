/*
 * Builds Dapper parameter sets for a system lookup entry, binding the entity's Id, Name and Value
 * to "@ID", "@Name" and "@Value". The update set includes the ID, and the insert set sends only
 * Name and Value.
 */
namespace SOLRANEX.DBHelper
{
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;

    using Dapper;
    using Common.Constants;
    using Common.DbPropertyLayer;

    public class SystemLookupDBHelper
    {
        private static string ID = "@ID";
        private static string Name = "@Name";
        private static string Value = "@Value";

        private static DynamicParameters WrapeObjectUpdate(SystemLookUp objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            // The Id property is bound to the uppercase "@ID" name held in the field above.
            p.Add(ID, objectModel.Id);
            p.Add(Name, objectModel.Name);
            p.Add(Value, objectModel.Value);

            return p;
        }
        /// <summary>
        /// The ID is not sent here; the new row's key is left to the insert procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SystemLookUp objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Name, objectModel.Name);
            p.Add(Value, objectModel.Value);

            return p;
        }
    }
}
