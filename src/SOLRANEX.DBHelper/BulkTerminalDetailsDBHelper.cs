/*
 * Reads and writes the detail rows of a bulk terminal upload through stored procedures using
 * Dapper. Each detail row points to a master record through BulkTerminalMasterId and carries a
 * terminal object value, a row number, messages and a record status. GetBulkTerminalDetails
 * filters by optional ids. SearchBulkTerminalDetails forwards the paging, sorting and filter
 * fields of a request. SaveBulkTerminalDetails inserts or updates by Id. The insert and update
 * send different field sets, so some columns are written only at creation and others only
 * afterwards.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TerminalMessages;
using Dapper;
using Framework.Definitions.Transform;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class BulkTerminalDetailsDBHelper
    {
        #region Fields

        /// <summary>
        /// The two private builders use these parameter names. The query methods write the same
        /// names as literals, so a rename has to change both.
        /// </summary>
        public static string Id = "@Id";
        public static string BulkTerminalMasterId = "@BulkTerminalMasterId";
        public static string TerminalObj = "@TerminalObj";
        public static string ValidationMessage = "@ValidationMessage";
        public static string InsertionMessage = "@InsertionMessage";
        public static string RecordStatus = "@RecordStatus";
        public static string CreateDate = "@CreateDate";
        public static string UpdateDate = "@UpdateDate";
        public static string RowNum = "@RowNum";
        public static string TerminalID = "@TerminalID";
        #endregion


        #region BulkTerminalDetails Table

        /// <summary>
        /// Both ids are nullable and are passed through unchanged. What a null filter selects is
        /// left to the procedure.
        /// </summary>
        public static List<BulkTerminalDetails> GetBulkTerminalDetails(long? id, long? BulkTerminalMasterId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            p.Add("@BulkTerminalMasterId", BulkTerminalMasterId);

            List<BulkTerminalDetails> objectModelList = DataAccessDapper.SelectList<BulkTerminalDetails>(true, Procedures.solranex_BulkTerminalDetailsSelect.ToString(), p);
            return objectModelList;
        }

        public static List<BulkTerminalDetailsModel> SearchBulkTerminalDetails(SearchBulkTerminalDetailsReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BulkTerminalMasterId", request.BulkTerminalMasterId);
            p.Add("@BankId", request.BankId);
            p.Add("@TerminalName", request.TerminalName);
            p.Add("@UserId", request.CurrentUserId);
            p.Add("@Status", request.Status);
            p.Add("@ValidRecord", request.ValidRecord);


            List<BulkTerminalDetailsModel> objectModelList = DataAccessDapper.SelectList<BulkTerminalDetailsModel>(true, Procedures.solranex_BulkTerminalDetailsSearch.ToString(), p);
            return objectModelList;
        }

        public static long SaveBulkTerminalDetails(BulkTerminalDetails entity)
        {
            //if id is greater than zero, update is called, otherwise insert is called
            long id = -1;
            // 'is object' is a null test. A null entity runs neither procedure and returns -1.
            if (entity is object)
            {
                // Example: an entity with Id 0 goes to the insert procedure, and its scalar result
                // becomes the return value. The same entity with Id 5 goes to the update
                // procedure, which receives @Id 5.
                if (entity.Id > 0)
                {
                    DynamicParameters objectParam = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkTerminalDetailsUpdate.ToString(), objectParam);
                    id = Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters objectParam = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkTerminalDetailsInsert.ToString(), objectParam);
                    id = Convert.ToInt64(o);
                }
            }
            return id;
        }

        
        #region Parameter Warpping Method

        /// <summary>
        /// The update sends Id, both messages, RecordStatus, UpdateDate and TerminalID.
        /// BulkTerminalMasterId, TerminalObj and RowNum are left out, so they are set only at
        /// insert.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BulkTerminalDetails objectModel)
        {
            DynamicParameters objectParam = new DynamicParameters();
            objectParam.Add(Id, objectModel.Id);
            objectParam.Add(ValidationMessage, objectModel.ValidationMessage);
            objectParam.Add(InsertionMessage, objectModel.InsertionMessage);
            objectParam.Add(RecordStatus, objectModel.RecordStatus);
            objectParam.Add(UpdateDate, objectModel.UpdateDate);
            objectParam.Add(TerminalID, objectModel.TerminalID);

            return objectParam;
        }

        /// <summary>
        /// The insert sends the master id, TerminalObj, RowNum, ValidationMessage, RecordStatus and
        /// CreateDate. InsertionMessage and TerminalID are not sent here and are written only by
        /// the update.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BulkTerminalDetails objectModel)
        {
            DynamicParameters objectParam = new DynamicParameters();
            objectParam.Add(BulkTerminalMasterId, objectModel.BulkTerminalMasterId);
            objectParam.Add(TerminalObj, objectModel.TerminalObj);
            objectParam.Add(ValidationMessage, objectModel.ValidationMessage);
            objectParam.Add(RecordStatus, objectModel.RecordStatus);
            objectParam.Add(CreateDate, objectModel.CreateDate);
            objectParam.Add(RowNum, objectModel.RowNum);
            return objectParam;
        }

        #endregion Parameter Warpping Method
        #endregion
    }
}
