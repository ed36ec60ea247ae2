/*
 * Builds Dapper parameter sets for a transaction type: the update set binds Id and Description
 * under "@ID" and "@DESCRIBTION", and the insert set binds only the description, leaving the key
 * out.
 */
using Common.DbPropertyLayer;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class TransactionTypeDBHelper
    {
        private static string ID = "@ID";
        private static string DESCRIBTION = "@DESCRIBTION";


        private static DynamicParameters WrapeObjectUpdate(TransactionType objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(ID, objectModel.Id);
            p.Add(DESCRIBTION, objectModel.Description);

            return p;
        }

        private static DynamicParameters WrapeObjectInsert(TransactionType objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(DESCRIBTION, objectModel.Description);

            return p;
        }
    }
}
