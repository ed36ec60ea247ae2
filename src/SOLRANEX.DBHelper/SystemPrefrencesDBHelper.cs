/*
 * Loads the system preference row for a bank and saves one through stored procedures. Saving
 * updates when Id is positive and inserts otherwise, converting the procedure's scalar to an int.
 * A null entity returns -1 with no call made. The wrap methods map the activity threshold, count
 * flag, date range and bank Id onto the static parameter names, and only the update set includes
 * the Id.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using SOLRANEX.Utilities;
    using SOLRANEX.Data;
    using Common.Message;
    using Common.DbPropertyLayer;
    using Dapper;
    using Common.Constants;

    public class SystemPrefrencesDBHelper
    {
        private static string Id = "@Id";
        private static string ActivityTransactionThreshold = "@ActivityTransactionThreshold";
        private static string ActivityIsCount = "@ActivityIsCount";
        private static string DateFrom = "@DateFrom";
        private static string DateTO = "@DateTO";

        private static string BankId = "@BankId";

        public static SystemPrefrence GetSystemPrefrenceForBank(long? bankId)
        {
            // The only filter that varies by caller is bankId, since "@Id" is always null; a null
            // bankId is passed through as-is.
            int? id = null; //All

            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            p.Add("@BankId", bankId);

            // Only a single object comes back.
            var systemPrefrence = DataAccessDapper.SelectSingleObject<SystemPrefrence>(true, Procedures.solranex_SystemPrefrencesSelect.ToString(), p);
            return systemPrefrence;
        }

        public static int SaveSystemPrefrence(SystemPrefrence entity)
        {
            int result = -1;
            if (entity != null)
            {
                // An Id of 0 or less sends the entity to the insert procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SystemPrefrencesUpdate.ToString(), p);
                    // Convert.ToInt32 turns a null scalar into 0 and throws OverflowException for
                    // a value outside the int range.
                    result = Convert.ToInt32(rID);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);
                    object rID = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SystemPrefrencesInsert.ToString(), p);
                    result = Convert.ToInt32(rID);
                }
            }

            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(SystemPrefrence objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ActivityTransactionThreshold, objectModel.ActivityTransactionThreshold);
            p.Add(ActivityIsCount, objectModel.ActivityIsCount);
            p.Add(DateFrom, objectModel.DateFrom);
            p.Add(DateTO, objectModel.DateTo);

            p.Add(BankId, objectModel.BankId);
            return p;
        }

        /// <summary>
        /// The Id is left out, and the bank Id is sent in both this set and the update set.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(SystemPrefrence objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(ActivityTransactionThreshold, objectModel.ActivityTransactionThreshold);
            p.Add(ActivityIsCount, objectModel.ActivityIsCount);
            p.Add(DateFrom, objectModel.DateFrom);
            p.Add(DateTO, objectModel.DateTo);
            p.Add(BankId, objectModel.BankId);

            return p;
        }
    }
}
