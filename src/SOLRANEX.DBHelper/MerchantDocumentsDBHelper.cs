/*
 * Lists and saves documents attached to a merchant through stored procedures.
 * GetAllMerchantDocuments fetches the rows the select procedure returns for a merchant reference.
 * SaveMerchantDocuments picks update or insert from DocumentId and runs the chosen procedure as a
 * scalar. The two wrappers build the Dapper parameters for each path and differ in which fields
 * they send.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using SOLRANEX.Utilities;
using Common.DbPropertyLayer;
using Common.Message;
using static Common.Message.Enumerator;
using SOLRANEX.Data;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class MerchantDocumentsDBHelper
    {
        #region Variables

        private static string
            DocumentId = "@DocumentId",
            MerchantRefID = "@MerchantRefID",
            FilePath = "@FilePath",
            FileName = "@FileName",
            CreationDate = "@CreationDate",
            LastUpdateDate = "@LastUpdateDate",
            IsDeleted = "@IsDeleted";

        #endregion

        #region Methods
        public static List<Common.DbPropertyLayer.MerchantDocuments> GetAllMerchantDocuments(int merchantRefID)
        {
            DynamicParameters param = new DynamicParameters();
            param.Add("@MerchantRefID", merchantRefID);
            var descriptionList = DataAccessDapper.SelectList<Common.DbPropertyLayer.MerchantDocuments>(true, Procedures.solranex_MerchantDocumentsSelectByMerchantRefID.ToString(), param);
            return descriptionList;
        }
        public static long SaveMerchantDocuments(Common.DbPropertyLayer.MerchantDocuments entity)
        {
            // Returned unchanged when entity is null, because no procedure runs then.
            long res = -1;

            if (entity != null)
            {

                // A DocumentId above zero, such as 15, routes to the update procedure; 0 or below
                // means a new document and is inserted.
                if (entity.DocumentId > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantDocumentsUpdate.ToString(), p);
                    // Convert.ToInt64 maps a null scalar to 0, so 0 and -1 reach the caller from
                    // different cases.
                    res = Convert.ToInt64(rs);
                }
                else//insert
                {
                    var p = WrapeObjectInsert(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantDocumentsInsert.ToString(), p);
                    res = Convert.ToInt64(rs);
                }

            }

            return res;
        }

        #region Wrapers

        /// <summary>
        /// Sends DocumentId and IsDeleted but not CreationDate, so an update carries the delete
        /// flag and the last-update date while the creation date is not passed.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.MerchantDocuments objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(DocumentId, objectModel.DocumentId);
            p.Add(MerchantRefID, objectModel.MerchantRefID);
            p.Add(FilePath, objectModel.FilePath);
            p.Add(FileName, objectModel.FileName);
            p.Add(LastUpdateDate, objectModel.LastUpdateDate);
            p.Add(IsDeleted, objectModel.IsDeleted);
            return p;
        }

        /// <summary>
        /// Omits DocumentId and IsDeleted; the insert receives both the creation and last-update
        /// dates from the entity.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.MerchantDocuments objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(MerchantRefID, objectModel.MerchantRefID);
            p.Add(FilePath, objectModel.FilePath);
            p.Add(FileName, objectModel.FileName);
            p.Add(CreationDate, objectModel.CreationDate);
            p.Add(LastUpdateDate, objectModel.LastUpdateDate);

            return p;
        }
        #endregion
        #endregion
    }
}
