/*
 * Stores and reads the rows of a bulk merchant upload through stored procedures called via Dapper.
 * A save turns the entity into named parameters. Rows with a positive id go to the update
 * procedure with a short set of status fields, and all other rows go to the insert procedure with
 * the full merchant setup. Either way, the procedure's scalar result comes back as the row id.
 * Reads filter by a row id, an upload master id, or both, and every method builds on the shared
 * static parameter names declared at the top.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class BulkMerchantDetailsDBHelper
    {
        /// <summary>
        /// Parameter names, each with its leading "@". They must match the stored procedures'
        /// parameter names exactly, and a wrong name is not caught at build time. They are static
        /// and not readonly, so reassigning one would change the name sent by every later call from
        /// every method.
        /// </summary>
        private static String Id = "@Id";
        /// <summary>
        /// Used by the read as a filter and by the insert to tie the row to its upload master
        /// record.
        /// </summary>
        private static String BulkMerchantMasterId = "@BulkMerchantMasterId";
        /// <summary>
        /// From here on the names feed the insert. The exceptions are InsertionMessage, UpdateDate
        /// and ApprovalId, which only the update sends, and ValidationMessage and RecordStatus,
        /// which both saves send.
        /// </summary>
        private static String MerchantName = "@MerchantName";
        private static String MCC = "@MCC";
        private static String CountryId = "@CountryId";
        private static String CityId = "@CityId";
        private static String Address = "@Address";
        private static String ContactPersonMobile = "@ContactPersonMobile";
        private static String BankAccNumber = "@BankAccNumber";
        private static String MinTxnAmnt = "@MinTxnAmnt";
        private static String MaxTxnAmnt = "@MaxTxnAmnt";
        private static String DailyLimitAmnt = "@DailyLimitAmnt";
        private static String MonthlyLimitAmnt = "@MonthlyLimitAmnt";
        private static String DailyMaxTxnCount = "@DailyMaxTxnCount";
        /// <summary>
        /// Wallet registration settings for the merchant, passed through as given. Nothing here
        /// checks that the mobile or identity values are filled when IsTahweel is set.
        /// </summary>
        private static String IsTahweel = "@IsTahweel";
        private static String IsTahweelSuspend = "@IsTahweelSuspend";
        private static String TahweelMobile = "@TahweelMobile";
        private static String TahweelIdentType = "@TahweelIdentType";
        private static String TahweelIdentNumber = "@TahweelIdentNumber";
        private static String TahweelNationalId = "@TahweelNationalId";
        private static String TahweelIssuancePlaceOfficeId = "@TahweelIssuancePlaceOfficeId";
        /// <summary>
        /// Gateway account settings for the MiGS and MPGS channels. Only the insert carries them,
        /// so a later update through this class cannot change them.
        /// </summary>
        private static String IsMiGS = "@IsMiGS";
        private static String MiGSMerchantId = "@MiGSMerchantId";
        private static String MiGSUser = "@MiGSUser";
        private static String MiGSPassword = "@MiGSPassword";
        private static String MiGSAccessCode = "@MiGSAccessCode";
        private static String MiGSSecretHashKey = "@MiGSSecretHashKey";
        private static String MiGSIsAuthCapture = "@MiGSIsAuthCapture";
        private static String IsMPGS = "@IsMPGS";
        private static String MPGSUsername = "@MPGSUsername";
        private static String MPGSPassword = "@MPGSPassword";
        private static String MPGSURL = "@MPGSURL";
        private static String MPGSMerchantName = "@MPGSMerchantName";
        private static String MPGSIsAuthCapture = "@MPGSIsAuthCapture";
        private static String MPGSIsAuthCaptureSingleMessage = "@MPGSIsAuthCaptureSingleMessage";
        private static String IsmVisa = "@IsmVisa";
        private static String IsmVisaSuspend = "@IsmVisaSuspend";
        private static String IsInvoiceCloud = "@IsInvoiceCloud";
        private static String IsPaylink = "@IsPaylink";
        private static String IsMeeza = "@IsMeeza";
        private static String IsMeezaSingleMessage = "@IsMeezaSingleMessage";
        private static String IsEnforce3DS = "@IsEnforce3DS";
        private static String SVAMaxBalanceLimit = "@SVAMaxBalanceLimit";
        private static String FullName = "@FullName";
        private static String PortalLoginUsername = "@PortalLoginUsername";
        private static String UserEmail = "@UserEmail";
        private static String NotificationMethod = "@NotificationMethod";
        private static String ValidationMessage = "@ValidationMessage";
        /// <summary>
        /// InsertionMessage is sent only by the update, so a row inserted by this class starts
        /// without it and gets it only on a later save with a positive id.
        /// </summary>
        private static String InsertionMessage = "@InsertionMessage";
        private static String TahweelRegisteration = "@TahweelRegisteration";
        private static String RecordStatus = "@RecordStatus";
        /// <summary>
        /// CreateDate goes out only with the insert and UpdateDate only with the update. Both are
        /// taken from the entity; nothing in this class stamps the current time.
        /// </summary>
        private static String CreateDate = "@CreateDate";
        private static String UpdateDate = "@UpdateDate";
        private static String IsPreAuthMeeza = "@IsPreAuthMeeza";
        private static String AcquirerId = "@AcquirerId";
        private static String ParentMerchantId = "@ParentMerchantId";
        /// <summary>
        /// Rate settings come in eight groups of four (Flat, Value, MIN and MAX). The groups cover
        /// web terminal, mini POS and POS, each for Visa/MasterCard and domestic cards, followed by
        /// the two digital QR wallets. That makes 32 names, all sent only by the insert.
        /// </summary>
        private static String WebTerminalVisaMasterCardMDRFlat = "@WebTerminalVisaMasterCardMDRFlat";
        private static String WebTerminalVisaMasterCardMDRValue = "@WebTerminalVisaMasterCardMDRValue";
        private static String WebTerminalVisaMasterCardMDRMIN = "@WebTerminalVisaMasterCardMDRMIN";
        private static String WebTerminalVisaMasterCardMDRMAX = "@WebTerminalVisaMasterCardMDRMAX";
        private static String WebTerminalDomesticCardMDRFlat = "@WebTerminalDomesticCardMDRFlat";
        private static String WebTerminalDomesticCardMDRValue = "@WebTerminalDomesticCardMDRValue";
        private static String WebTerminalDomesticCardMDRMIN = "@WebTerminalDomesticCardMDRMIN";
        private static String WebTerminalDomesticCardMDRMAX = "@WebTerminalDomesticCardMDRMAX";
        private static String MiniPosVisaMasterCardMDRFlat = "@MiniPosVisaMasterCardMDRFlat";
        private static String MiniPosVisaMasterCardMDRValue = "@MiniPosVisaMasterCardMDRValue";
        private static String MiniPosVisaMasterCardMDRMIN = "@MiniPosVisaMasterCardMDRMIN";
        private static String MiniPosVisaMasterCardMDRMAX = "@MiniPosVisaMasterCardMDRMAX";
        private static String MiniPosDomesticCardMDRFlat = "@MiniPosDomesticCardMDRFlat";
        private static String MiniPosDomesticCardMDRValue = "@MiniPosDomesticCardMDRValue";
        private static String MiniPosDomesticCardMDRMIN = "@MiniPosDomesticCardMDRMIN";
        private static String MiniPosDomesticCardMDRMAX = "@MiniPosDomesticCardMDRMAX";
        private static String PosVisaMasterCardMDRFlat = "@PosVisaMasterCardMDRFlat";
        private static String PosVisaMasterCardMDRValue = "@PosVisaMasterCardMDRValue";
        private static String PosVisaMasterCardMDRMIN = "@PosVisaMasterCardMDRMIN";
        private static String PosVisaMasterCardMDRMAX = "@PosVisaMasterCardMDRMAX";
        private static String PosDomesticCardMDRFlat = "@PosDomesticCardMDRFlat";
        private static String PosDomesticCardMDRValue = "@PosDomesticCardMDRValue";
        private static String PosDomesticCardMDRMIN = "@PosDomesticCardMDRMIN";
        private static String PosDomesticCardMDRMAX = "@PosDomesticCardMDRMAX";
        private static String DigitalQRWalletTahweelMDRFlat = "@DigitalQRWalletTahweelMDRFlat";
        private static String DigitalQRWalletTahweelMDRValue = "@DigitalQRWalletTahweelMDRValue";
        private static String DigitalQRWalletTahweelMDRMIN = "@DigitalQRWalletTahweelMDRMIN";
        private static String DigitalQRWalletTahweelMDRMAX = "@DigitalQRWalletTahweelMDRMAX";
        private static String DigitalQRMVisaMDRFlat = "@DigitalQRMVisaMDRFlat";
        private static String DigitalQRMVisaMDRValue = "@DigitalQRMVisaMDRValue";
        private static String DigitalQRMVisaMDRMIN = "@DigitalQRMVisaMDRMIN";
        private static String DigitalQRMVisaMDRMAX = "@DigitalQRMVisaMDRMAX";
        private static String SettCurrency = "@SettCurrency";
        private static String SettDuration = "@SettDuration";
        private static String SettCountry = "@SettCountry";
        private static String IsMDR = "@IsMDR";
        private static String EnableTermsAndConditions = "@EnableTermsAndConditions";
        private static String IsBulkR2P = "@IsBulkR2P";
        private static String IsSetmVisaBin = "@IsSetmVisaBin";
        private static String CloudNotification = "@CloudNotification";
        private static String UserCanRefund = "@UserCanRefund";
        private static String AggMerchantId = "@AggMerchantId";
        private static String IsAggregator = "@IsAggregator";
        private static String NotificationURL = "@NotificationURL";
        private static String SettlementAccType = "@SettlementAccType";
        private static String MerchantStatus = "@MerchantStatus";
        /// <summary>
        /// RowNum is sent only by the insert and is never resent on update.
        /// </summary>
        private static String RowNum = "@RowNum";
        /// <summary>
        /// ApprovalId is sent only by the update, so it can be set on a row only after the row
        /// exists.
        /// </summary>
        private static String ApprovalId = "@ApprovalId";
        private static String SDKEnabled = "@SDKEnabled";
        private static String MerchantAppEnabled = "@MerchantAppEnabled";
        private static String IsSettledByAggregator = "@IsSettledByAggregator";
        private static String MDRExceptionTemplateId = "@MDRExceptionTemplateId";
        private static String IsNPG = "@IsNPG";
        private static String IsVpos = "@IsVpos";
        /// <summary>
        /// Separate acquirer ids for web and Vpos use, next to the general AcquirerId above; all
        /// three go in the insert only.
        /// </summary>
        private static String WebAcquirerId = "@WebAcquirerId";
        private static String VposAcquirerId = "@VposAcquirerId";

        /// <summary>
        /// Both filters are always added, even when null, so the select procedure receives both
        /// names on every call.
        /// </summary>
        public static List<BulkMerchantDetails> GetBulkMerchantDetails(long? id, long? bulkMerchantMasterId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            p.Add(BulkMerchantMasterId, bulkMerchantMasterId);
            // The first argument is true for every read in these helpers and false for every
            // write. The procedure name is the enum member's name produced by ToString, so
            // renaming the member changes which procedure runs.
            List<BulkMerchantDetails> t = DataAccessDapper.SelectList<BulkMerchantDetails>(true, Procedures.solranex_BulkMerchantDetailsSelect.ToString(), p);
            return t;
        }

        /// <summary>
        /// Returns -1 for a null entity without touching the database; otherwise it returns the
        /// procedure's scalar result. An id of 0 or below counts as new and is inserted, so an
        /// entity with Id -5 gets a fresh row, not an update.
        /// </summary>
        public static Int64 SaveBulkMerchantDetails(BulkMerchantDetails entity)
        {
            Int64 id = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters wrapObj = WrapeObjectUpdate(entity);
                    var upd = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkMerchantDetailsUpdate.ToString(), wrapObj);
                    // Convert.ToInt64 turns a null result into 0 and throws on DBNull or
                    // non-numeric text. So a procedure that returns nothing yields 0 here, not -1.
                    id = Convert.ToInt64(upd);
                }
                else
                {
                    DynamicParameters wrapObj = WrapeObjectInsert(entity);
                    var ins = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkMerchantDetailsInsert.ToString(), wrapObj);
                    // The new row's id comes only from this scalar. The entity's own Id is not set
                    // here, so callers must keep the returned value.
                    id = Convert.ToInt64(ins);
                }
            }
            return id;
        }

        /// <summary>
        /// Being private, this and WrapeObjectInsert are called only from SaveBulkMerchantDetails.
        /// The update sends just six values: the key, both messages, the record status, the update
        /// date and the approval id. Merchant setup changed on the entity is not sent by this path.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(BulkMerchantDetails objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(ValidationMessage, objectModel.ValidationMessage);
            p.Add(InsertionMessage, objectModel.InsertionMessage);
            p.Add(RecordStatus, objectModel.RecordStatus);
            p.Add(UpdateDate, objectModel.UpdateDate);
            p.Add(ApprovalId, objectModel.ApprovalId);
            return p;
        }

        /// <summary>
        /// The insert sends everything on the entity except Id, InsertionMessage, UpdateDate and
        /// ApprovalId; the key comes back from the procedure instead.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(BulkMerchantDetails objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            // Whatever master id the entity holds is passed unchecked. A row is tied to its upload
            // only by this value.
            p.Add(BulkMerchantMasterId, objectModel.BulkMerchantMasterId);
            p.Add(MerchantName, objectModel.MerchantName);
            p.Add(MCC, objectModel.MCC);
            p.Add(CountryId, objectModel.CountryId);
            p.Add(CityId, objectModel.CityId);
            p.Add(Address, objectModel.Address);
            p.Add(ContactPersonMobile, objectModel.ContactPersonMobile);
            p.Add(BankAccNumber, objectModel.BankAccNumber);
            p.Add(MinTxnAmnt, objectModel.MinTxnAmnt);
            p.Add(MaxTxnAmnt, objectModel.MaxTxnAmnt);
            p.Add(DailyLimitAmnt, objectModel.DailyLimitAmnt);
            p.Add(MonthlyLimitAmnt, objectModel.MonthlyLimitAmnt);
            p.Add(DailyMaxTxnCount, objectModel.DailyMaxTxnCount);
            p.Add(IsTahweel, objectModel.IsTahweel);
            p.Add(IsTahweelSuspend, objectModel.IsTahweelSuspend);
            p.Add(TahweelMobile, objectModel.TahweelMobile);
            p.Add(TahweelIdentType, objectModel.TahweelIdentType);
            p.Add(TahweelIdentNumber, objectModel.TahweelIdentNumber);
            p.Add(TahweelNationalId, objectModel.TahweelNationalId);
            p.Add(TahweelIssuancePlaceOfficeId, objectModel.TahweelIssuancePlaceOfficeId);
            // Gateway credentials are passed exactly as held on the entity, with no conversion in
            // this class.
            p.Add(IsMiGS, objectModel.IsMiGS);
            p.Add(MiGSMerchantId, objectModel.MiGSMerchantId);
            p.Add(MiGSUser, objectModel.MiGSUser);
            p.Add(MiGSPassword, objectModel.MiGSPassword);
            p.Add(MiGSAccessCode, objectModel.MiGSAccessCode);
            p.Add(MiGSSecretHashKey, objectModel.MiGSSecretHashKey);
            p.Add(MiGSIsAuthCapture, objectModel.MiGSIsAuthCapture);
            p.Add(IsMPGS, objectModel.IsMPGS);
            p.Add(MPGSUsername, objectModel.MPGSUsername);
            p.Add(MPGSPassword, objectModel.MPGSPassword);
            p.Add(MPGSURL, objectModel.MPGSURL);
            p.Add(MPGSMerchantName, objectModel.MPGSMerchantName);
            p.Add(MPGSIsAuthCapture, objectModel.MPGSIsAuthCapture);
            p.Add(MPGSIsAuthCaptureSingleMessage, objectModel.MPGSIsAuthCaptureSingleMessage);
            p.Add(IsmVisa, objectModel.IsmVisa);
            p.Add(IsmVisaSuspend, objectModel.IsmVisaSuspend);
            p.Add(IsInvoiceCloud, objectModel.IsInvoiceCloud);
            p.Add(IsPaylink, objectModel.IsPaylink);
            p.Add(IsMeeza, objectModel.IsMeeza);
            p.Add(IsMeezaSingleMessage, objectModel.IsMeezaSingleMessage);
            p.Add(IsEnforce3DS, objectModel.IsEnforce3DS);
            p.Add(SVAMaxBalanceLimit, objectModel.SVAMaxBalanceLimit);
            p.Add(FullName, objectModel.FullName);
            p.Add(PortalLoginUsername, objectModel.PortalLoginUsername);
            p.Add(UserEmail, objectModel.UserEmail);
            p.Add(NotificationMethod, objectModel.NotificationMethod);
            // ValidationMessage is the only message sent on insert. It is sent again on update, so
            // a later save can replace it.
            p.Add(ValidationMessage, objectModel.ValidationMessage);
            p.Add(TahweelRegisteration, objectModel.TahweelRegisteration);
            p.Add(RecordStatus, objectModel.RecordStatus);
            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(IsPreAuthMeeza, objectModel.IsPreAuthMeeza);
            p.Add(AcquirerId, objectModel.AcquirerId);
            p.Add(ParentMerchantId, objectModel.ParentMerchantId);
            // Each rate group is passed as four separate values, exactly as held on the entity. No
            // relation between MIN, MAX, Flat and Value is checked here.
            p.Add(WebTerminalVisaMasterCardMDRFlat, objectModel.WebTerminalVisaMasterCardMDRFlat);
            p.Add(WebTerminalVisaMasterCardMDRValue, objectModel.WebTerminalVisaMasterCardMDRValue);
            p.Add(WebTerminalVisaMasterCardMDRMIN, objectModel.WebTerminalVisaMasterCardMDRMIN);
            p.Add(WebTerminalVisaMasterCardMDRMAX, objectModel.WebTerminalVisaMasterCardMDRMAX);
            p.Add(WebTerminalDomesticCardMDRFlat, objectModel.WebTerminalDomesticCardMDRFlat);
            p.Add(WebTerminalDomesticCardMDRValue, objectModel.WebTerminalDomesticCardMDRValue);
            p.Add(WebTerminalDomesticCardMDRMIN, objectModel.WebTerminalDomesticCardMDRMIN);
            p.Add(WebTerminalDomesticCardMDRMAX, objectModel.WebTerminalDomesticCardMDRMAX);
            p.Add(MiniPosVisaMasterCardMDRFlat, objectModel.MiniPosVisaMasterCardMDRFlat);
            p.Add(MiniPosVisaMasterCardMDRValue, objectModel.MiniPosVisaMasterCardMDRValue);
            p.Add(MiniPosVisaMasterCardMDRMIN, objectModel.MiniPosVisaMasterCardMDRMIN);
            p.Add(MiniPosVisaMasterCardMDRMAX, objectModel.MiniPosVisaMasterCardMDRMAX);
            p.Add(MiniPosDomesticCardMDRFlat, objectModel.MiniPosDomesticCardMDRFlat);
            p.Add(MiniPosDomesticCardMDRValue, objectModel.MiniPosDomesticCardMDRValue);
            p.Add(MiniPosDomesticCardMDRMIN, objectModel.MiniPosDomesticCardMDRMIN);
            p.Add(MiniPosDomesticCardMDRMAX, objectModel.MiniPosDomesticCardMDRMAX);
            p.Add(PosVisaMasterCardMDRFlat, objectModel.PosVisaMasterCardMDRFlat);
            p.Add(PosVisaMasterCardMDRValue, objectModel.PosVisaMasterCardMDRValue);
            p.Add(PosVisaMasterCardMDRMIN, objectModel.PosVisaMasterCardMDRMIN);
            p.Add(PosVisaMasterCardMDRMAX, objectModel.PosVisaMasterCardMDRMAX);
            p.Add(PosDomesticCardMDRFlat, objectModel.PosDomesticCardMDRFlat);
            p.Add(PosDomesticCardMDRValue, objectModel.PosDomesticCardMDRValue);
            p.Add(PosDomesticCardMDRMIN, objectModel.PosDomesticCardMDRMIN);
            p.Add(PosDomesticCardMDRMAX, objectModel.PosDomesticCardMDRMAX);
            p.Add(DigitalQRWalletTahweelMDRFlat, objectModel.DigitalQRWalletTahweelMDRFlat);
            p.Add(DigitalQRWalletTahweelMDRValue, objectModel.DigitalQRWalletTahweelMDRValue);
            p.Add(DigitalQRWalletTahweelMDRMIN, objectModel.DigitalQRWalletTahweelMDRMIN);
            p.Add(DigitalQRWalletTahweelMDRMAX, objectModel.DigitalQRWalletTahweelMDRMAX);
            p.Add(DigitalQRMVisaMDRFlat, objectModel.DigitalQRMVisaMDRFlat);
            p.Add(DigitalQRMVisaMDRValue, objectModel.DigitalQRMVisaMDRValue);
            p.Add(DigitalQRMVisaMDRMIN, objectModel.DigitalQRMVisaMDRMIN);
            p.Add(DigitalQRMVisaMDRMAX, objectModel.DigitalQRMVisaMDRMAX);
            // Settlement values and feature flags follow. Each is copied straight from the entity,
            // and no default is applied in this class.
            p.Add(SettCurrency, objectModel.SettCurrency);
            p.Add(SettDuration, objectModel.SettDuration);
            p.Add(SettCountry, objectModel.SettCountry);
            p.Add(IsMDR, objectModel.IsMDR);
            p.Add(EnableTermsAndConditions, objectModel.EnableTermsAndConditions);
            p.Add(IsBulkR2P, objectModel.IsBulkR2P);
            p.Add(IsSetmVisaBin, objectModel.IsSetmVisaBin);
            p.Add(CloudNotification, objectModel.CloudNotification);
            p.Add(UserCanRefund, objectModel.UserCanRefund);
            p.Add(AggMerchantId, objectModel.AggMerchantId);
            p.Add(IsAggregator, objectModel.IsAggregator);
            p.Add(NotificationURL, objectModel.NotificationURL);
            p.Add(SettlementAccType, objectModel.SettlementAccType);
            p.Add(MerchantStatus, objectModel.MerchantStatus);
            p.Add(RowNum, objectModel.RowNum);
            p.Add(SDKEnabled, objectModel.SDKEnabled);
            p.Add(MerchantAppEnabled, objectModel.MerchantAppEnabled);
            p.Add(IsSettledByAggregator, objectModel.IsSettledByAggregator);
            p.Add(MDRExceptionTemplateId, objectModel.MDRExceptionTemplateId);
            p.Add(IsNPG, objectModel.IsNPG);
            p.Add(IsVpos, objectModel.IsVpos);
            p.Add(WebAcquirerId, objectModel.WebAcquirerId);
            // A column added to the insert procedure needs its name field above and an Add call
            // here; a name missing from this list is simply not sent.
            p.Add(VposAcquirerId, objectModel.VposAcquirerId);
            return p;
        }
    }
}
