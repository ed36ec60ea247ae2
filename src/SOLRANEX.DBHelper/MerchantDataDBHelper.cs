/*
 * Reads and saves a merchant's MerchantData row. SaveMerchantData picks the update or insert
 * procedure from the entity's Id. Both wrappers fill the same fourteen columns through AddFields,
 * with update adding Id first.
 */
using System;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class MerchantDataDBHelper
    {
        private static String Id = "@Id";
        private static String BankId = "@BankId";
        private static String MerchantRefId = "@MerchantRefId";
        /// <summary>
        /// MerchantID is a separate parameter from MerchantRefId, and both are sent on every save.
        /// </summary>
        private static String MerchantID = "@MerchantID";
        private static String MakerUserId = "@MakerUserId";
        private static String MakerDate = "@MakerDate";
        private static String ApprovalUserId = "@ApprovalUserId";
        private static String ApprovalDate = "@ApprovalDate";
        private static String MerchantEmail = "@MerchantEmail";
        private static String UpdatedDate = "@UpdatedDate";
        private static String ParentMerchantId = "@ParentMerchantId";
        private static String AggregatorMerchantId = "@AggregatorMerchantId";
        private static String DeletionUserId = "@DeletionUserId";
        private static String DeletionDate = "@DeletionDate";
        private static String IsLocked = "@IsLocked";

        /// <summary>
        /// Keys on MerchantRefId rather than Id, using the same parameter name the saves send.
        /// </summary>
        public static MerchantData GetMerchantDataByMerchantRefId(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            MerchantData t = DataAccessDapper.SelectSingleObject<MerchantData>(true, Procedures.solranex_MerchantDataSelectByMerchantRefId.ToString(), p);
            return t;
        }

        public static Int64 SaveMerchantData(MerchantData entity)
        {
            // -1 is kept for a null entity. An Id above 0 updates and 0 or below inserts: Id 3
            // goes to the update procedure and Id 0 to the insert one.
            Int64 id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters wrapObj = WrapeObjectUpdate(entity);
                    var upd = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantDataUpdate.ToString(), wrapObj);
                    // The scalar becomes the result; Convert.ToInt64 gives 0 for null and throws
                    // on DBNull.
                    id = Convert.ToInt64(upd);
                }
                else
                {
                    DynamicParameters wrapObj = WrapeObjectInsert(entity);
                    var ins = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantDataInsert.ToString(), wrapObj);
                    // An insert returns whatever scalar its procedure yields, converted the same
                    // way as the update.
                    id = Convert.ToInt64(ins);
                }
            }
            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(MerchantData objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            AddFields(p, objectModel);
            return p;
        }

        /// <summary>
        /// Sends no Id, leaving the key to the insert procedure.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MerchantData objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            AddFields(p, objectModel);
            return p;
        }

        /// <summary>
        /// Shared so both saves send the same columns, including the maker, approval and deletion
        /// users and dates and IsLocked; a new MerchantData column goes here to reach both.
        /// </summary>
        private static void AddFields(DynamicParameters p, MerchantData objectModel)
        {
            p.Add(BankId, objectModel.BankId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(MerchantID, objectModel.MerchantID);
            p.Add(MakerUserId, objectModel.MakerUserId);
            p.Add(MakerDate, objectModel.MakerDate);
            p.Add(ApprovalUserId, objectModel.ApprovalUserId);
            p.Add(ApprovalDate, objectModel.ApprovalDate);
            p.Add(MerchantEmail, objectModel.MerchantEmail);
            p.Add(UpdatedDate, objectModel.UpdatedDate);
            p.Add(ParentMerchantId, objectModel.ParentMerchantId);
            p.Add(AggregatorMerchantId, objectModel.AggregatorMerchantId);
            p.Add(DeletionUserId, objectModel.DeletionUserId);
            p.Add(DeletionDate, objectModel.DeletionDate);
            p.Add(IsLocked, objectModel.IsLocked);
        }
    }
}
