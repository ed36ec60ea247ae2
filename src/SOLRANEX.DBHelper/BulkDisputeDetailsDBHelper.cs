/*
 * Reads and writes the rows of one bulk dispute upload through stored procedures, using Dapper's
 * DynamicParameters and the shared DataAccessDapper helper. Rows can be fetched by their own Id,
 * by the owning master Id, or through a paged search with filters, and the results are mapped to
 * entity or model types. SaveBulkDisputeDetails chooses update or insert from the Id and returns
 * the procedure's scalar as a long. The insert wrapper carries the uploaded values, such as
 * master, merchant, amount, credit flag, reason, row number and validation message. The update
 * wrapper sends only status, insertion message, last update date and approval id, so an update
 * never passes the uploaded values.
 */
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
    /// This class is about the DAL(Data Access Leyer/ Manager) of the BulkDisputeDetails
    /// </summary>
    public class BulkDisputeDetailsDBHelper
    {
        #region Variable declarations

        /// <summary>
        /// Parameter names bound by the two wrappers. Each must equal the procedure's parameter
        /// name, @ included. The fields are public, so other code can read the same names.
        /// </summary>
        public static String Id = "@Id";
        public static String BulkDisputeMasterId = "@BulkDisputeMasterId";
        public static String MerchantId = "@MerchantId";
        public static String MerchantRefId = "@MerchantRefId";
        public static String Amount = "@Amount";
        public static String IsCredit = "@IsCredit";
        public static String Reason = "@Reason";
        public static String CreateDate = "@CreateDate";
        public static String LastUpdateDate = "@LastUpdateDate";
        public static String Status = "@Status";
        public static String ApprovalId = "@ApprovalId";
        public static String ValidationMessage = "@ValidationMessage";
        public static String InsertionMessage = "@InsertionMessage";
        public static String RowNum = "@RowNum";

        #endregion
        /// <summary>
        /// Select one object from database
        /// </summary>
        /// <param name="id">primary key of the object to select</param>
        /// <returns>an object of type BulkDisputeDetails</returns>
        public static BulkDisputeDetails GetBulkDisputeDetails(int id)
        {
            // This binds the literal "@Id" rather than the Id field. Both hold the same text, so
            // renaming one without the other would make them diverge.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@Id", id);

            BulkDisputeDetails retValue = DataAccessDapper.SelectSingleObject<BulkDisputeDetails>(true, Procedures.solranex_BulkDisputeDetailsSelect.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// Select the objects of one bulk dispute master from database
        /// </summary>
        /// <param name="bulkDisputeMasterId">primary key of the bulk dispute master</param>
        /// <returns>a list of objects of type BulkDisputeDetails</returns>
        public static List<BulkDisputeDetails> GetBulkDisputeDetailsByBulkDisputeMasterId(int bulkDisputeMasterId)
        {
            // Returns every detail row linked to one master in the order the procedure gives them.
            // No paging is applied here.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@BulkDisputeMasterId", bulkDisputeMasterId);

            List<BulkDisputeDetails> retValue = DataAccessDapper.SelectList<BulkDisputeDetails>(true, Procedures.solranex_BulkDisputeDetailsSelectByBulkDisputeMasterId.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// Select object from database By Paging
        /// </summary>
        /// <param name="request">search request containing paging information and filters</param>
        /// <returns>the select query result</returns>
        public static List<BulkDisputeDetailsModel> SearchBulkDisputeDetails(SearchBulkDisputeDetailsReq request)
        {
            // Paging and sort values are passed through unchanged. Any default for missing values
            // must come from the procedure.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@DisplayLength", request.DisplayLength);
            DynamicParameters.Add("@DisplayStart", request.DisplayStart);
            DynamicParameters.Add("@SortCol", request.SortCol);
            DynamicParameters.Add("@SortDir", request.SortDir);

            DynamicParameters.Add("@BulkDisputeMasterId", request.BulkDisputeMasterId);
            DynamicParameters.Add("@MerchantRefId", request.MerchantRefId);
            DynamicParameters.Add("@Status", request.Status);
            // @ApprovedStatus is a separate filter from @Status. Both are forwarded as given,
            // including null.
            DynamicParameters.Add("@ApprovedStatus", request.ApprovedStatus);

            List<BulkDisputeDetailsModel> retValue = DataAccessDapper.SelectList<BulkDisputeDetailsModel>(true, Procedures.solranex_BulkDisputeDetailsSearch.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// saves an object in database
        /// </summary>
        /// <param name="entity">object of type BulkDisputeDetails</param>
        /// <returns>primary key of the saved object</returns>
        public static long SaveBulkDisputeDetails(BulkDisputeDetails entity)
        {
            // Uses long, so the scalar is read as Int64. It stays -1 only when entity is null and
            // no procedure runs.
            long returnValue = -1;

            if (entity != null)
            {
                // update
                if (entity.Id > 0)
                {
                    // An Id above zero selects the update procedure. For example, Id 7 updates row
                    // 7, while Id 0 builds the insert parameters instead.
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkDisputeDetailsUpdate.ToString(), instanceOfDynamicParameters);
                    // A null scalar converts to 0, while a DBNull value makes Convert.ToInt64
                    // throw.
                    returnValue = Convert.ToInt64(result);
                }

                // insert
                else
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectInsert(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkDisputeDetailsInsert.ToString(), instanceOfDynamicParameters);
                    returnValue = Convert.ToInt64(result);
                }
            }

            return returnValue;
        }



        #region Private Methods
        /// <summary>
        /// to wrape the updating recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkDisputeDetails</param>
        private static DynamicParameters WrapeObjectUpdate(BulkDisputeDetails objectModel)
        {
            // The update only changes processing state: insertion message, status, last update
            // date and approval id. Amount, reason and merchant fields are not sent, so an update
            // cannot alter them.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add(Id, objectModel.Id);
            DynamicParameters.Add(InsertionMessage, objectModel.InsertionMessage);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(LastUpdateDate, objectModel.LastUpdateDate);
            DynamicParameters.Add(ApprovalId, objectModel.ApprovalId);

            return DynamicParameters;
        }
        /// <summary>
        /// to wrape the inserting recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkDisputeDetails</param>
        private static DynamicParameters WrapeObjectInsert(BulkDisputeDetails objectModel)
        {
            // The insert carries the full uploaded row, including RowNum and ValidationMessage,
            // but no Id and no ApprovalId. The order of Add calls does not matter because Dapper
            // binds by name.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add(BulkDisputeMasterId, objectModel.BulkDisputeMasterId);
            DynamicParameters.Add(MerchantId, objectModel.MerchantId);
            DynamicParameters.Add(MerchantRefId, objectModel.MerchantRefId);
            DynamicParameters.Add(Amount, objectModel.Amount);
            DynamicParameters.Add(IsCredit, objectModel.IsCredit);
            DynamicParameters.Add(Reason, objectModel.Reason);
            DynamicParameters.Add(CreateDate, objectModel.CreateDate);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(RowNum, objectModel.RowNum);
            DynamicParameters.Add(ValidationMessage, objectModel.ValidationMessage);

            return DynamicParameters;
        }
        #endregion
    }
}
