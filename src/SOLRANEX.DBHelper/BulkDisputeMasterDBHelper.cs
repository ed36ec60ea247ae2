using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.TransactionMessages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Data;
    using Dapper;

    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the BulkDisputeMaster
    /// </summary>
    public class BulkDisputeMasterDBHelper
    {
        #region Variable declarations

        /// <summary>
        /// These names must match the procedure parameters exactly, since Dapper binds by name.
        /// </summary>
        static string Id = "@Id";
        static string FileName = "@FileName";
        static string FilePath = "@FilePath";
        static string Status = "@Status";
        static string CreateDate = "@CreateDate";
        static string LastUpdateDate = "@LastUpdateDate";
        static string UserId = "@UserId";
        static string BankId = "@BankId";
        static string RecordsCount = "@RecordsCount";

        #endregion
        /// <summary>
        /// Select one object from database
        /// </summary>
        /// <param name="id">primary key of the object to select</param>
        /// <returns>an object of type BulkDisputeMaster</returns>
        public static BulkDisputeMaster GetBulkDisputeMaster(long id)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@Id", id);

            BulkDisputeMaster retValue = DataAccessDapper.SelectSingleObject<BulkDisputeMaster>(true, Procedures.solranex_BulkDisputeMasterSelect.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// Select object from database By Paging
        /// </summary>
        /// <param name="request">search request containing paging information and filters</param>
        /// <returns>the select query result</returns>
        public static List<BulkDisputeMasterModel> SearchBulkDisputeMaster(SearchBulkDisputeMasterReq request)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@DisplayLength", request.DisplayLength);
            DynamicParameters.Add("@DisplayStart", request.DisplayStart);
            DynamicParameters.Add("@SortCol", request.SortCol);
            DynamicParameters.Add("@SortDir", request.SortDir);

            // Id is one of the search filters alongside BankId and Status, not a paging value.
            DynamicParameters.Add("@Id", request.Id);
            DynamicParameters.Add("@BankId", request.BankId);
            DynamicParameters.Add("@Status", request.Status);

            List<BulkDisputeMasterModel> retValue = DataAccessDapper.SelectList<BulkDisputeMasterModel>(true, Procedures.solranex_BulkDisputeMasterSearch.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// saves an object in database
        /// </summary>
        /// <param name="entity">object of type BulkDisputeMaster</param>
        /// <returns>primary key of the saved object</returns>
        public static long SaveBulkDisputeMaster(BulkDisputeMaster entity)
        {
            // -1 means that a null entity was passed and no procedure ran.
            long returnValue = -1;

            if (entity != null)
            {
                // update
                if (entity.Id > 0)
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkDisputeMasterUpdate.ToString(), instanceOfDynamicParameters);
                    // A null scalar converts to 0, and a DBNull throws InvalidCastException.
                    returnValue = Convert.ToInt64(result);
                }

                // insert
                else
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectInsert(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkDisputeMasterInsert.ToString(), instanceOfDynamicParameters);
                    returnValue = Convert.ToInt64(result);
                }
            }

            return returnValue;
        }



        #region Private Methods
        /// <summary>
        /// to wrape the updating recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkDisputeMaster</param>
        private static DynamicParameters WrapeObjectUpdate(BulkDisputeMaster objectModel)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // Update changes only Status and LastUpdateDate. File name, path, user, bank and
            // record count are fixed from the insert.
            DynamicParameters.Add(Id, objectModel.Id);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(LastUpdateDate, objectModel.LastUpdateDate);

            return DynamicParameters;
        }
        /// <summary>
        /// to wrape the inserting recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkDisputeMaster</param>
        private static DynamicParameters WrapeObjectInsert(BulkDisputeMaster objectModel)
        {
            // Insert sends no Id or LastUpdateDate, so the saved key comes back only through the
            // returned scalar.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add(FileName, objectModel.FileName);
            DynamicParameters.Add(FilePath, objectModel.FilePath);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(CreateDate, objectModel.CreateDate);
            DynamicParameters.Add(UserId, objectModel.UserId);
            DynamicParameters.Add(BankId, objectModel.BankId);
            DynamicParameters.Add(RecordsCount, objectModel.RecordsCount);

            return DynamicParameters;
        }
        #endregion
    }
}
