/*
 * Stores and queries bulk merchant upload records, each of which describes an uploaded file with
 * its path, status, user, bank and merchant count. Reads use a select-by-id procedure and a paged
 * search. SaveBulkMerchantMaster chooses update or insert from the entity's Id, builds the
 * matching parameter set with one of two wrappers, and returns the scalar result. The static name
 * fields are used only by the wrappers.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;
using Common.Message.MerchantMessages;

namespace SOLRANEX.DBHelper
{
    public class BulkMerchantMasterDBHelper
    {
        /// <summary>
        /// The read methods write these same parameter names inline instead of using the fields, so
        /// a renamed parameter must be changed in both places.
        /// </summary>
        private static String Id = "@Id";
        private static String FileName = "@FileName";
        private static String FilePath = "@FilePath";
        private static String Status = "@Status";
        private static String CreateDate = "@CreateDate";
        private static String UpdateDate = "@UpdateDate";
        private static String UserId = "@UserId";
        private static String BankId = "@BankId";
        private static String DisplayLength = "@DisplayLength";
        private static String DisplayStart = "@DisplayStart";
        private static String SortCol = "@SortCol";
        private static String SortDir = "@SortDir";
        private static String MerchantCount = "@MerchantCount";

        public static BulkMerchantMaster GetBulkMerchantMaster(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            BulkMerchantMaster t = DataAccessDapper.SelectSingleObject<BulkMerchantMaster>(true, Procedures.solranex_BulkMerchantMasterSelect.ToString(), p);
            return t;
        }

        public static List<BulkMerchantMasterModel> SearchBulkMerchantMaster(SearchBulkMerchantMasterReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@Id", request.Id);
            p.Add("@BankId", request.BankId);
            p.Add("@UserId", request.CurrentUserId);
            p.Add("@Status", request.Status);

            List<BulkMerchantMasterModel> t = DataAccessDapper.SelectList<BulkMerchantMasterModel>(true, Procedures.solranex_BulkMerchantMasterSearch.ToString(), p);
            return t;

        }

        /// <summary>
        /// A null entity returns -1 without touching the database. An Id above 0 marks an existing
        /// row: Id 42 runs the update procedure, while Id 0 or a negative Id runs the insert. In
        /// both branches the scalar result is converted to Int64, so a null result becomes 0 and
        /// cannot be told apart from a stored id of 0.
        /// </summary>
        public static Int64 SaveBulkMerchantMaster(BulkMerchantMaster entity)
        {
            Int64 l = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters wrapObj = WrapeObjectUpdate(entity);
                    var upd = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkMerchantMasterUpdate.ToString(), wrapObj);

                    l = Convert.ToInt64(upd);
                }
                else
                {
                    DynamicParameters wrapObj = WrapeObjectInsert(entity);
                    var ins = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkMerchantMasterInsert.ToString(), wrapObj);

                    l = Convert.ToInt64(ins);
                }
            }

            return l;
        
        }

        /// <summary>
        /// The update sends only Id, Status and UpdateDate. File name, path, user, bank and count
        /// cannot be changed this way. UpdateDate is taken from the entity, so the caller has to
        /// set it before saving.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BulkMerchantMaster objectModel)
        {
            DynamicParameters pDp = new DynamicParameters();
            pDp.Add(BulkMerchantMasterDBHelper.Id, objectModel.Id);
            pDp.Add(BulkMerchantMasterDBHelper.Status, objectModel.Status);
            pDp.Add(BulkMerchantMasterDBHelper.UpdateDate, objectModel.UpdateDate);
            return pDp;
        }

        /// <summary>
        /// Id is left out because the insert assigns it. CreateDate and Status come from the entity
        /// as given, so the caller sets them before calling SaveBulkMerchantMaster.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BulkMerchantMaster objectModel)
        {
            DynamicParameters pDp = new DynamicParameters();
            pDp.Add(BulkMerchantMasterDBHelper.FileName, objectModel.FileName);
            pDp.Add(BulkMerchantMasterDBHelper.FilePath, objectModel.FilePath);
            pDp.Add(BulkMerchantMasterDBHelper.Status, objectModel.Status);
            pDp.Add(BulkMerchantMasterDBHelper.CreateDate, objectModel.CreateDate);
            pDp.Add(BulkMerchantMasterDBHelper.UserId, objectModel.UserId);
            pDp.Add(BulkMerchantMasterDBHelper.BankId, objectModel.BankId);
            pDp.Add(BulkMerchantMasterDBHelper.MerchantCount, objectModel.MerchantCount);
            return pDp;
        }


    }
}
