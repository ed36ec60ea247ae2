using Common.DbPropertyLayer;
using System;

namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Data;
    using Dapper;

    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the BulkRefundMaster
    /// </summary>
    public class BulkRefundMasterDBHelper
    {
        #region Variable declarations

        /// <summary>
        /// Each value is the name of a stored procedure parameter and has to match the procedure.
        /// </summary>
        static string Id = "@Id";
        static string FileName = "@FileName";
        static string FilePath = "@FilePath";
        static string Status = "@Status";
        static string CreateDate = "@CreateDate";
        static string UpdateDate = "@UpdateDate";
        static string UserId = "@UserId";
        static string BankId = "@BankId";
        static string Count = "@Count";

        #endregion

        /// <summary>
        /// Select one object from database
        /// </summary>
        /// <param name="id">primary key of the object to select</param>
        /// <returns>an object of type BulkRefundMaster</returns>
        public static BulkRefundMaster GetBulkRefundMaster(long id)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // Same parameter name as the Id field above.
            DynamicParameters.Add("@Id", id);

            BulkRefundMaster retValue = DataAccessDapper.SelectSingleObject<BulkRefundMaster>(true, Procedures.solranex_BulkRefundMasterSelect.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// saves an object in database
        /// </summary>
        /// <param name="entity">object of type BulkRefundMaster</param>
        /// <returns>primary key of the saved object</returns>
        public static long SaveBulkRefundMaster(BulkRefundMaster entity)
        {
            // Stays -1 only for a null entity; any other outcome is the procedure's scalar result.
            long returnValue = -1;

            if (entity != null)
            {
                // update
                if (entity.Id > 0)
                {
                    // A positive Id means the master row exists; zero or negative inserts a new
                    // one.
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkRefundMasterUpdate.ToString(), instanceOfDynamicParameters);
                    // A null scalar becomes 0 here, not -1.
                    returnValue = Convert.ToInt64(result);
                }

                // insert
                else
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectInsert(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkRefundMasterInsert.ToString(), instanceOfDynamicParameters);
                    returnValue = Convert.ToInt64(result);
                }
            }

            return returnValue;
        }

        #region Private Methods
        /// <summary>
        /// to wrape the updating recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkRefundMaster</param>
        private static DynamicParameters WrapeObjectUpdate(BulkRefundMaster objectModel)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // Update carries only Status and UpdateDate; file name, path, user, bank and count are
            // fixed at insert.
            DynamicParameters.Add(Id, objectModel.Id);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(UpdateDate, objectModel.UpdateDate);

            return DynamicParameters;
        }
        /// <summary>
        /// to wrape the inserting recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkRefundMaster</param>
        private static DynamicParameters WrapeObjectInsert(BulkRefundMaster objectModel)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // Id and UpdateDate are left out; the procedure returns the new key.
            DynamicParameters.Add(FileName, objectModel.FileName);
            DynamicParameters.Add(FilePath, objectModel.FilePath);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(CreateDate, objectModel.CreateDate);
            DynamicParameters.Add(UserId, objectModel.UserId);
            DynamicParameters.Add(BankId, objectModel.BankId);
            DynamicParameters.Add(Count, objectModel.Count);

            return DynamicParameters;
        }
        #endregion
    }
}
