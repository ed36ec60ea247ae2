/*
 * Reads and saves UPGAccountData records, and resolves a Merchant from a UPG merchant id, through
 * stored procedures named in Procedures. Reads pass true and writes pass false to
 * DataAccessDapper. SaveUPGAccountData routes on the record id to an insert or an update, each fed
 * by a private wrap method that takes parameter names from the shared static fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;
using System;

namespace SOLRANEX.DBHelper
{
    public class UPGAccountDataDBHelper
    {
        #region Declare
        /// <summary>
        /// Parameter names for the wrap methods. Each must match a parameter of the UPGAccountData
        /// insert or update procedure.
        /// </summary>
        private static string Id = "@Id";
        private static string UPGMerchantId = "@UPGMerchantId";
        private static string SecretKey = "@SecretKey";
        private static string SecureKeyForUPG = "@SecureKeyForUPG";
        private static string WebTerminalId = "@WebTerminalId";
        private static string DigitalQRTerminalId = "@DigitalQRTerminalId";
        private static string IsmVisaEnabled = "@IsmVisaEnabled";
        private static string IsMeezaDigitalEnabled = "@IsMeezaDigitalEnabled";
        private static string IsDigitalQR = "@IsDigitalQR";
        private static string IsDeleted = "@IsDeleted";
        private static string CreationDate = "@CreationDate";
        private static string MerchantIdTahweel = "@MerchantIdTahweel";
        #endregion Declare

        /// <summary>
        /// A null Id is passed through as SQL NULL. The procedure decides whether that matches
        /// anything.
        /// </summary>
        public static UPGAccountData GetUPGAccountData(long? Id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", Id);
            UPGAccountData ret = DataAccessDapper.SelectSingleObject<UPGAccountData>(true, Procedures.solranex_UPGAccountDataSelectById.ToString(), p);

            return ret;
        }

        /// <summary>
        /// Looks up the owning Merchant by the UPG merchant id string. The result maps to Merchant,
        /// not UPGAccountData.
        /// </summary>
        public static Merchant GetMerchantByUPGMerchantId(string UPGMerchantIdP)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@UPGMerchantId", UPGMerchantIdP);
            Merchant ret = DataAccessDapper.SelectSingleObject<Merchant>(true, Procedures.solranex_GetMerchantByUPGMerchantId.ToString(), p);

            return ret;
        }

        /// <summary>
        /// Inserts or updates one account record and returns the procedure's scalar as a long. A
        /// null entity returns -1 without calling the database.
        /// </summary>
        public static long SaveUPGAccountData(UPGAccountData entity)
        {
            long lastInsertId = -1;
            if (entity != null)
            {
                // Id 12 runs the update procedure, while 0 or a negative id runs the insert, so
                // new records must not carry a positive id.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UPGAccountDataUpdate.ToString(), p);
                    // A null scalar from the update procedure becomes 0 through Convert.ToInt64.
                    lastInsertId = Convert.ToInt64(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    //Return last inserted ID
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UPGAccountDataInsert.ToString(), p);
                    // The insert procedure's scalar is taken as the new id. A null result becomes
                    // 0.
                    lastInsertId = Convert.ToInt64(obj);
                }
            }
            return lastInsertId;
        }

        #region Wrap Object
        /// <summary>
        /// Sends every editable field plus Id as the key. CreationDate is not sent, so updating a
        /// record leaves its creation date as stored.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(UPGAccountData objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(UPGMerchantId, objectModel.UPGMerchantId);
            parameters.Add(SecretKey, objectModel.SecretKey);
            parameters.Add(SecureKeyForUPG, objectModel.SecureKeyForUPG);
            parameters.Add(WebTerminalId, objectModel.WebTerminalId);
            parameters.Add(DigitalQRTerminalId, objectModel.DigitalQRTerminalId);
            parameters.Add(IsmVisaEnabled, objectModel.IsmVisaEnabled);
            parameters.Add(IsMeezaDigitalEnabled, objectModel.IsMeezaDigitalEnabled);
            parameters.Add(IsDigitalQR, objectModel.IsDigitalQR);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(MerchantIdTahweel, objectModel.MerchantIdTahweel);

            return parameters;
        }

        /// <summary>
        /// Mirrors the update bag without Id, since the insert procedure supplies the new id, and
        /// adds CreationDate, which is set only here.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(UPGAccountData objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(UPGMerchantId, objectModel.UPGMerchantId);
            parameters.Add(SecretKey, objectModel.SecretKey);
            parameters.Add(SecureKeyForUPG, objectModel.SecureKeyForUPG);
            parameters.Add(WebTerminalId, objectModel.WebTerminalId);
            parameters.Add(DigitalQRTerminalId, objectModel.DigitalQRTerminalId);
            parameters.Add(IsmVisaEnabled, objectModel.IsmVisaEnabled);
            parameters.Add(IsMeezaDigitalEnabled, objectModel.IsMeezaDigitalEnabled);
            parameters.Add(IsDigitalQR, objectModel.IsDigitalQR);
            parameters.Add(IsDeleted, objectModel.IsDeleted);
            parameters.Add(CreationDate, objectModel.CreationDate);
            parameters.Add(MerchantIdTahweel, objectModel.MerchantIdTahweel);
            return parameters;
        }
        #endregion Wrap Object

    }
}
