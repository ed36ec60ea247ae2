/*
 * Reads and saves CyberSource account settings for merchants through stored procedures. One
 * account is read by its id, and a merchant's accounts are read by merchant ref id and bank id.
 * Saving routes a positive id to the update procedure and anything else to the insert, returning
 * the procedure's scalar as the id. Both saves send the same seventeen account values, with the
 * update adding the key. The parameter names are static strings declared at the end of the class.
 */
using System;
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class CyberSourceAccountDBHelper
    {
        #region CyberSourceAccount

        public static CyberSourceAccount GetCyberSourceAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);

            CyberSourceAccount obj = DataAccessDapper.SelectSingleObject<CyberSourceAccount>(true, Procedures.solranex_CyberSourceAccountSelect.ToString(), p);
            return obj;
        }

        public static List<CyberSourceAccountVM> GetCyberSourceAccountByMerchantRefId(long merchantRefId, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            p.Add("@BankId", bankId);

            List<CyberSourceAccountVM> obj = DataAccessDapper.SelectList<CyberSourceAccountVM>(true, Procedures.solranex_CyberSourceAccountSelectByMerchantRefId.ToString(), p);
            return obj;
        }

        public static long SaveCyberSourceAccount(CyberSourceAccount entity)
        {
            // -1 is returned only when the entity is null; otherwise the scalar is converted, and
            // a null scalar gives 0.
            long result = -1;
            if (entity != null)
            {
                // An id of 0 or below counts as new, so a negative id inserts a fresh row rather
                // than updating one.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_CyberSourceAccountUpdate.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_CyberSourceAccountInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }

        #region IBaseObject

        /// <summary>
        /// Unlike the bulk helpers, the update sends every account value. A value left at its
        /// default on the entity is sent as that default, so load the account before changing one
        /// field and saving.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(CyberSourceAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(SecretKey, objectModel.SecretKey);
            p.Add(KeyId, objectModel.KeyId);
            p.Add(MerchantId, objectModel.MerchantId);
            p.Add(APIKey, objectModel.APIKey);
            p.Add(APIKeyIdentifier, objectModel.APIKeyIdentifier);
            p.Add(OrgUnitId, objectModel.OrgUnitId);
            p.Add(FingerPrintOrgId, objectModel.FingerPrintOrgId);
            p.Add(SamsungPayServiceId, objectModel.SamsungPayServiceId);
            p.Add(Is3ds2, objectModel.Is3ds2);
            p.Add(IsIgnoreDM, objectModel.IsIgnoreDM);
            p.Add(IsCallDMwithTxn, objectModel.IsCallDMwithTxn);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(BankHostId, objectModel.BankHostId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(IsSubMerchant, objectModel.IsSubMerchant);
            p.Add(AggregatorId, objectModel.AggregatorId);
            p.Add(ThirdPartyCertificationNumber, objectModel.ThirdPartyCertificationNumber);

            return p;
        }
        /// <summary>
        /// These are the same seventeen values as the update, without Id. When a column is added,
        /// keep the two lists in step, or one save path will not send it.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(CyberSourceAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(SecretKey, objectModel.SecretKey);
            p.Add(KeyId, objectModel.KeyId);
            p.Add(MerchantId, objectModel.MerchantId);
            p.Add(APIKey, objectModel.APIKey);
            p.Add(APIKeyIdentifier, objectModel.APIKeyIdentifier);
            p.Add(OrgUnitId, objectModel.OrgUnitId);
            p.Add(FingerPrintOrgId, objectModel.FingerPrintOrgId);
            p.Add(SamsungPayServiceId, objectModel.SamsungPayServiceId);
            p.Add(Is3ds2, objectModel.Is3ds2);
            p.Add(IsIgnoreDM, objectModel.IsIgnoreDM);
            p.Add(IsCallDMwithTxn, objectModel.IsCallDMwithTxn);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(BankHostId, objectModel.BankHostId);
            p.Add(MerchantRefId, objectModel.MerchantRefId);
            p.Add(IsSubMerchant, objectModel.IsSubMerchant);
            p.Add(AggregatorId, objectModel.AggregatorId);
            p.Add(ThirdPartyCertificationNumber, objectModel.ThirdPartyCertificationNumber);

            return p;
        }

        #endregion

        private static string Id = "@" + "Id";
        private static string SecretKey = "@" + "SecretKey";
        private static string KeyId = "@" + "KeyId";
        private static string MerchantId = "@" + "MerchantId";
        private static string APIKey = "@" + "APIKey";
        private static string APIKeyIdentifier = "@" + "APIKeyIdentifier";
        private static string OrgUnitId = "@" + "OrgUnitId";
        private static string FingerPrintOrgId = "@" + "FingerPrintOrgId";
        private static string SamsungPayServiceId = "@" + "SamsungPayServiceId";
        private static string Is3ds2 = "@" + "Is3ds2";
        private static string IsIgnoreDM = "@" + "IsIgnoreDM";
        private static string IsCallDMwithTxn = "@" + "IsCallDMwithTxn";
        private static string IsDeleted = "@" + "IsDeleted";
        private static string BankHostId = "@" + "BankHostId";
        /// <summary>
        /// MerchantRefId serves both as the lookup filter and as a value written by both saves.
        /// </summary>
        private static string MerchantRefId = "@" + "MerchantRefId";
        private static string IsSubMerchant = "@" + "IsSubMerchant";
        private static string AggregatorId = "@" + "AggregatorId";
        private static string ThirdPartyCertificationNumber = "@" + "ThirdPartyCertificationNumber";

        #endregion
    }
}
