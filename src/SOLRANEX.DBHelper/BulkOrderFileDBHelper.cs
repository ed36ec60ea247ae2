/*
 * Stores and looks up records of uploaded bulk order files through stored procedures, with each
 * method building Dapper parameters for a DataAccessDapper call. GetBulkOrderFile fetches one file
 * by ID and merchant reference, and SearchBulkOrder returns a paged, sorted list.
 * SaveBulkOrderFile inserts or updates depending on the ID, using the two private builders.
 * Parameter names for those builders come from the static fields.
 */
using System;
using System.Collections.Generic;
using Common.Helper;
using Dapper;
using SOLRANEX.Data;
using Common.Constants;
using Common.Message;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages.InvoiceCloudMessages;
using Framework.Definitions;

namespace SOLRANEX.DBHelper
{
    public class BulkOrderFileDBHelper
    {
        //Fields Name

        static string Id = "@Id";
        /// <summary>
        /// These strings, including spellings such as CreateionTime and FaildOrderCount, must match
        /// the procedures' parameter names exactly, so changing one here alone breaks the call.
        /// </summary>
        static string FileName = "@FileName";
        static string FilePath = "@FilePath";
        static string CreateionTime = "@CreateionTime";
        static string MerchantRefID = "@MerchantRefID";
        static string FileDescription = "@FileDescription";
        static string Status = "@Status";
        static string SuccessOrderCount = "@SuccessOrderCount";
        static string FaildOrderCount = "@FaildOrderCount";
        static string TotalNumberOfOrders = "@TotalNumberOfOrders";
        static string ErrorFilePath = "@ErrorFilePath";


        //Select single
        public static BulkOrderFile GetBulkOrderFile(int id, int MerchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            // Both the ID and the merchant reference go to the select procedure, and the mapped
            // single object is returned as is.
            p.Add("@Id", id);
            p.Add("@MerchantRefID", MerchantRefId);
            var Object = DataAccessDapper.SelectSingleObject<BulkOrderFile>(true, Procedures.solranex_BulkOrderFileSelect.ToString(), p);

            return Object;
        }

        //Search
        public static List<BulkOrdersUploadFileSearch> SearchBulkOrder(SearchBulkOrderUploadFileReq request)
        {
            // With no Status value, @Status is sent as null; otherwise its ToString form is sent,
            // so the procedure receives text rather than the raw value.
            string statusStringType = null;
            if (request.Status.HasValue)
            {
                statusStringType = request.Status.ToString();
            }
            // Paging and sort values pass through unchanged along with the file name and insertion
            // date range.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@FileName", request.FileName);
            p.Add("@InsertionDateTimeFrom", request.InsertionDateTimeFrom);
            p.Add("@InsertionDateTimeTo", request.InsertionDateTimeTo);
            p.Add("@Status", statusStringType);

            var Object = DataAccessDapper.SelectList<BulkOrdersUploadFileSearch>(true, Procedures.solranex_BulkOrderFileSearch.ToString(), p);

            return Object;
        }


        public static int SaveBulkOrderFile(BulkOrderFile entity)
        {

            // A null entity returns this value without a database call. An Id such as 12 goes to
            // update, while 0 or less goes to insert. Either scalar is converted with
            // Convert.ToInt32, so a null result gives 0 and DBNull throws.
            int resultId = Constants.NegativeOneValue;

            if (entity != null)
            {

                if (entity.Id > 0)
                {

                    DynamicParameters p = WrapeObjectUpdate(entity);

                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkOrderFileUpdate.ToString(), p);

                    resultId = Convert.ToInt32(obj);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);

                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkOrderFileInsert.ToString(), p);

                    resultId = Convert.ToInt32(obj);
                }
            }

            return resultId;
        }


        /// <summary>
        /// Every column, including Id, name, path and creation time, is sent with whatever value
        /// the entity holds, such as null for an unset field.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BulkOrderFile objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(BulkOrderFileDBHelper.Id, objectModel.Id);
            p.Add(BulkOrderFileDBHelper.FileName, objectModel.FileName);
            p.Add(BulkOrderFileDBHelper.FilePath, objectModel.FilePath);
            p.Add(BulkOrderFileDBHelper.CreateionTime, objectModel.CreateionTime);
            p.Add(BulkOrderFileDBHelper.MerchantRefID, objectModel.MerchantRefID);
            p.Add(BulkOrderFileDBHelper.FileDescription, objectModel.FileDescription);
            p.Add(BulkOrderFileDBHelper.Status, objectModel.Status);
            p.Add(BulkOrderFileDBHelper.SuccessOrderCount, objectModel.SuccessOrderCount);
            p.Add(BulkOrderFileDBHelper.FaildOrderCount, objectModel.FaildOrderCount);
            p.Add(BulkOrderFileDBHelper.TotalNumberOfOrders, objectModel.TotalNumberOfOrders);
            p.Add(BulkOrderFileDBHelper.ErrorFilePath, objectModel.ErrorFilePath);

            return p;
        }
         
        /// <summary>
        /// Sends the same fields as the update except Id, so counts and the error path are also
        /// passed at creation.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BulkOrderFile objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(BulkOrderFileDBHelper.FileName, objectModel.FileName);
            p.Add(BulkOrderFileDBHelper.FilePath, objectModel.FilePath);
            p.Add(BulkOrderFileDBHelper.CreateionTime, objectModel.CreateionTime);
            p.Add(BulkOrderFileDBHelper.MerchantRefID, objectModel.MerchantRefID);
            p.Add(BulkOrderFileDBHelper.FileDescription, objectModel.FileDescription);
            p.Add(BulkOrderFileDBHelper.Status, objectModel.Status);
            p.Add(BulkOrderFileDBHelper.SuccessOrderCount, objectModel.SuccessOrderCount);
            p.Add(BulkOrderFileDBHelper.FaildOrderCount, objectModel.FaildOrderCount);
            p.Add(BulkOrderFileDBHelper.TotalNumberOfOrders, objectModel.TotalNumberOfOrders);
            p.Add(BulkOrderFileDBHelper.ErrorFilePath, objectModel.ErrorFilePath);


            return p;
        }

    }
}
