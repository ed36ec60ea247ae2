/*
 * Builds a "before" snapshot of a merchant and its linked accounts, MDR settings and documents,
 * and stores it in CurrentDataForAudit, alongside string lists of MDR channel names, terminal type
 * names and document file names. For a new merchant, or when no stored merchant is found, it
 * builds a skeleton of empty objects whose list sizes follow the request. For an existing merchant
 * it loads each linked record from the database and reconciles the MDR exceptional, MDR template
 * and document lists with the request. Fields shared with the rest of the class are
 * merchantForAudit, the *ForAudit lists, profile and serviceLogs. Last, it may lock the stored
 * merchant data for non-admin users.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.MerchantManagement
{

    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
    where T : SaveMerchantReq, new()
    where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Fills CurrentDataForAudit and the *ForAudit string lists from the request and the stored
        /// data. request.Merchant is dereferenced throughout, so it must not be null. The snapshot
        /// reflects the database as it stands when this method runs.
        /// </summary>
        public override void FillCurrentDataForAudit(T request)
        {
            // Every database step below is bracketed by a "Start" and an "End" line in
            // serviceLogs, each carrying the merchant ids and a DateTime.Now timestamp, so the log
            // shows how long each step took.
            serviceLogs.AppendLine("--- Start FillCurrentDataForAudit  MerchantId:" + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

            // A plain SaveMerchantReq, filled part by part; only the fields set below are given
            // values.
            SaveMerchantReq savedata = new SaveMerchantReq();
            // A MerchantRefId of 0 or less skips the lookup, and the merchant is treated as new.
            if (request.Merchant.MerchantRefId > 0)
            {
                serviceLogs.AppendLine("--- Start Get Merchant Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                merchantForAudit = MerchantDBHelper.GetMerchant(request.Merchant.MerchantRefId, false);
                serviceLogs.AppendLine("--- End Get Merchant Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
            }

            // The new-merchant path runs when merchantForAudit holds no merchant at this point,
            // whether because the lookup was skipped or because it returned null.
            if (merchantForAudit == null)
            {
                // Every part gets an empty object or list, so the snapshot has no null parts on
                // this path, apart from EPGAccount, which this path never sets.
                savedata.Merchant = new Merchant();
                savedata.MerchantWalletAccount = new WalletAccount();
                savedata.MerchantMiGSAccount = new List<MiGSAccountVM>();
                savedata.MerchantMPGSAccount = new List<MPGSAccountVM>();
                savedata.MerchantCyberSourceAccount = new List<CyberSourceAccountVM>();
                savedata.MerchantMasterPassAccount = new MasterVisaAccount();
                savedata.MerchantmVisaAccount = new Common.DbPropertyLayer.mVisaAccount();
                savedata.MerchantTransactionLimit = new TransactionLimit();
                savedata.MerchantSettlementData = new MerchantSettlement();
                savedata.MerchantAggregatorAccount = new AggregatorAccount();
                savedata.TouchPointAccount = new TouchPointAccount();
                savedata.MomoPayAccount = new MomoPayAccount();
                savedata.TokenizationAccount = new TokenizationAccount();
                savedata.UPGAccountData = new UPGAccountData();
                savedata.MerchantMDRListData = new List<MerchantMDR>();
                // Base terminal types that get default MDR rows.
                List<TerminalTypes> terminalTypesList = new List<TerminalTypes>
                    {
                        TerminalTypes.Mobile,
                        TerminalTypes.Ordinary,
                        TerminalTypes.CSoft,
                        TerminalTypes.Gestures,
                    };
                // Both sides are upper-cased, so the match ignores case. Only the Development
                // environment gets the two extra terminal types.
                if (SOLRANEX_App_GlobalResources.EnvironmentName.ToUpper() == EnvironmentName.Development.ToString().ToUpper())
                {
                    terminalTypesList.Add(TerminalTypes.KasperskyCSoft);
                    terminalTypesList.Add(TerminalTypes.IdentityAgent);
                }
                // Each terminal type gets four rows: fixed, percentage, fixed VAT and percentage
                // VAT. With the four base types that makes 16 rows; in Development, with six
                // types, it makes 24. The rows carry only the MDR type and terminal type ids.
                foreach (TerminalTypes terminalTypesItem in terminalTypesList)
                {
                    savedata.MerchantMDRListData.Add(new MerchantMDR()
                    {
                        MDRType = (int)MDRTypes.FixedMDR,
                        TerminalTypeId = (int)terminalTypesItem
                    });
                    savedata.MerchantMDRListData.Add(new MerchantMDR()
                    {
                        MDRType = (int)MDRTypes.PercentageMDR,
                        TerminalTypeId = (int)terminalTypesItem
                    });
                    savedata.MerchantMDRListData.Add(new MerchantMDR()
                    {
                        MDRType = (int)MDRTypes.FixedMDRValueAddedTax,
                        TerminalTypeId = (int)terminalTypesItem
                    });
                    savedata.MerchantMDRListData.Add(new MerchantMDR()
                    {
                        MDRType = (int)MDRTypes.PercentageMDRValueAddedTax,
                        TerminalTypeId = (int)terminalTypesItem
                    });
                }

                // One empty entry is added for each entry in the request, so the snapshot list has
                // the same count as the request list but no values.
                if (request.MerchantCyberSourceAccount != null && request.MerchantCyberSourceAccount.Any())
                {
                    foreach (CyberSourceAccountVM itemCyberSource in request.MerchantCyberSourceAccount)
                    {
                        savedata.MerchantCyberSourceAccount.Add(new CyberSourceAccountVM());
                    }
                }

                if (request.MerchantMPGSAccount != null && request.MerchantMPGSAccount.Any())
                {
                    foreach (MPGSAccountVM itemMPGS in request.MerchantMPGSAccount)
                    {
                        savedata.MerchantMPGSAccount.Add(new MPGSAccountVM());
                    }
                }

                if (request.MerchantMiGSAccount != null && request.MerchantMiGSAccount.Any())
                {
                    foreach (MiGSAccountVM itemMiGS in request.MerchantMiGSAccount)
                    {
                        savedata.MerchantMiGSAccount.Add(new MiGSAccountVM());
                    }
                }
                // The template list and its two audit lists start empty. The template entries copy
                // only the channel and terminal type from the request.
                savedata.MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>();
                MDRExceptionalListChannelTemplateForAudit = new List<string>();
                MDRExceptionalListTerminalTypeTemplateForAudit = new List<string>();
                if (request.MerchantMDRExpTemplate != null && request.MerchantMDRExpTemplate.Any())
                {
                    foreach (MerchantMDRExpTemplate itemMDRExp in request.MerchantMDRExpTemplate)
                    {
                        savedata.MerchantMDRExpTemplate.Add(new MerchantMDRExpTemplate()
                        {
                            ChanelId = itemMDRExp.ChanelId,
                            TerminalTypeId = itemMDRExp.TerminalTypeId
                        });
                        // Casting an int to an enum and calling ToString gives the member name, or
                        // the plain number as text when no member has that value.
                        MDRExceptionalListChannelTemplateForAudit.Add(((MDRTypes)itemMDRExp.ChanelId).ToString());
                        MDRExceptionalListTerminalTypeTemplateForAudit.Add(((TerminalTypes)itemMDRExp.TerminalTypeId).ToString());
                    }
                }

                // The exceptional entries are built the same way, with IsDeleted set to false, and
                // their names go into the non-template audit lists.
                savedata.MerchantMDRExceptional = new List<MerchantMDRExceptionalVM>();
                MDRExceptionalListChannelForAudit = new List<string>();
                MDRExceptionalListTerminalTypeForAudit = new List<string>();
                if (request.MerchantMDRExceptional != null && request.MerchantMDRExceptional.Any())
                {
                    foreach (MerchantMDRExceptionalVM itemMDRExp in request.MerchantMDRExceptional)
                    {
                        savedata.MerchantMDRExceptional.Add(new MerchantMDRExceptionalVM()
                        {
                            ChanelId = itemMDRExp.ChanelId,
                            IsDeleted = false,
                            TerminalTypeId = itemMDRExp.TerminalTypeId
                        });

                        MDRExceptionalListChannelForAudit.Add(((MDRTypes)itemMDRExp.ChanelId).ToString());
                        MDRExceptionalListTerminalTypeForAudit.Add(((TerminalTypes)itemMDRExp.TerminalTypeId).ToString());
                    }
                }
                // A missing balance limit is recorded as 0 rather than null.
                if (!savedata.MaxBalanceLimit.HasValue)
                {
                    savedata.MaxBalanceLimit = 0;
                }
                // Each request document gets an empty placeholder in the snapshot, and its file
                // name goes into the audit list.
                MerchantDocumentsListForAudit = new List<string>();
                savedata.MerchantDocuments = new List<MerchantDocuments>();
                if (request.MerchantDocuments != null && request.MerchantDocuments.Any())
                {
                    foreach (MerchantDocuments itemMerchantDocument in request.MerchantDocuments)
                    {
                        savedata.MerchantDocuments.Add(new MerchantDocuments());
                        MerchantDocumentsListForAudit.Add(itemMerchantDocument.FileName);
                    }
                }
            }
            else
            {
                // savedata.Merchant and merchantForAudit are the same object, so clearing these
                // three properties also changes them on the field.
                savedata.Merchant = merchantForAudit;
                savedata.Merchant.BankName = null;
                savedata.Merchant.CategoryCodeName = null;
                savedata.Merchant.Terminals = 0;

                serviceLogs.AppendLine("--- Start Get GetAggregatorAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // Unlike the other lookups, this one has no HasValue guard: a merchant with no
                // aggregator id is looked up with id 0.
                savedata.MerchantAggregatorAccount = AggregatorAccountDBHelper.GetAggregatorAccount(merchantForAudit.AggregatorAccountId.GetValueOrDefault());
                serviceLogs.AppendLine("--- End Get GetAggregatorAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // The same rule holds for each linked account below: when nothing is stored and
                // the request carries that part, the snapshot gets an empty object; when the
                // request does not carry it either, the part stays null.
                if (savedata.MerchantAggregatorAccount == null && request.MerchantAggregatorAccount != null)
                    savedata.MerchantAggregatorAccount = new AggregatorAccount();



                serviceLogs.AppendLine("--- Start Get GetMPGSAccountByMerchantRefId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // MPGS accounts are looked up by merchant ref id and bank id. A merchant with no
                // bank is looked up with bank id 0.
                savedata.MerchantMPGSAccount = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefId(merchantForAudit.MerchantRefId, merchantForAudit.BankId.GetValueOrDefault());
                if (savedata.MerchantMPGSAccount == null && request.MerchantMPGSAccount != null)
                    savedata.MerchantMPGSAccount = new List<MPGSAccountVM>();
                serviceLogs.AppendLine("--- End Get GetMPGSAccountByMerchantRefId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get MerchantMasterPassAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // The MasterPass account is loaded only when the stored merchant has a
                // MasterPathAccountId.
                if (merchantForAudit.MasterPathAccountId.HasValue)
                    savedata.MerchantMasterPassAccount = MasterVisaAccountDBHelper.GetMasterVisaAccount(merchantForAudit.MasterPathAccountId.GetValueOrDefault());
                if (savedata.MerchantMasterPassAccount == null && request.MerchantMasterPassAccount != null)
                    savedata.MerchantMasterPassAccount = new MasterVisaAccount();
                serviceLogs.AppendLine("--- End Get MerchantMasterPassAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetMiGSAccountByMerchantRefId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                savedata.MerchantMiGSAccount = MiGSAccountDBHelper.GetMiGSAccountByMerchantRefId(merchantForAudit.MerchantRefId, merchantForAudit.BankId.GetValueOrDefault());
                if (savedata.MerchantMiGSAccount == null && request.MerchantMiGSAccount != null)
                    savedata.MerchantMiGSAccount = new List<MiGSAccountVM>();
                serviceLogs.AppendLine("--- End Get GetMiGSAccountByMerchantRefId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetMerchantSettlement Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // The settlement record is loaded only when a settlement id exists; the MDR,
                // exceptional and template lookups below also key on this id.
                if (merchantForAudit.SettlementId.HasValue)
                    savedata.MerchantSettlementData = MerchantSettlementDBHelper.GetMerchantSettlement(merchantForAudit.SettlementId.GetValueOrDefault());
                if (savedata.MerchantSettlementData == null && request.MerchantSettlementData != null)
                    savedata.MerchantSettlementData = new MerchantSettlement();
                serviceLogs.AppendLine("--- End Get GetMerchantSettlement Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);


                serviceLogs.AppendLine("--- Start Get MerchantTransactionLimit Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                if (merchantForAudit.TransactionLimitId.HasValue)
                    savedata.MerchantTransactionLimit = TransactionLimitDBHelper.GetTransactionLimit(merchantForAudit.TransactionLimitId.GetValueOrDefault());
                if (savedata.MerchantTransactionLimit == null && request.MerchantTransactionLimit != null)
                    savedata.MerchantTransactionLimit = new TransactionLimit();
                serviceLogs.AppendLine("--- End Get MerchantTransactionLimit Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetCyberSourceAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                savedata.MerchantCyberSourceAccount = CyberSourceAccountDBHelper.GetCyberSourceAccountByMerchantRefId(merchantForAudit.MerchantRefId, merchantForAudit.BankId.GetValueOrDefault());
                if (savedata.MerchantCyberSourceAccount == null && request.MerchantCyberSourceAccount != null)
                    savedata.MerchantCyberSourceAccount = new List<CyberSourceAccountVM>();
                serviceLogs.AppendLine("--- End Get GetCyberSourceAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetTouchPointAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                if (merchantForAudit.TouchPointAccountId.HasValue)
                    savedata.TouchPointAccount = TouchPointAccountDBHelper.GetTouchPointAccount(merchantForAudit.TouchPointAccountId.GetValueOrDefault());
                if (savedata.TouchPointAccount == null && request.TouchPointAccount != null)
                    savedata.TouchPointAccount = new TouchPointAccount();
                serviceLogs.AppendLine("--- End Get GetTouchPointAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetEPGAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // EPGAccount is filled only on this existing-merchant path.
                if (merchantForAudit.EPGAccountId.HasValue)
                    savedata.EPGAccount = EPGAccountDBHelper.GetEPGAccount(merchantForAudit.EPGAccountId.GetValueOrDefault());
                if (savedata.EPGAccount == null && request.EPGAccount != null)
                    savedata.EPGAccount = new EPGAccount();
                serviceLogs.AppendLine("--- End Get GetEPGAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetWalletAccountById Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                if (merchantForAudit.WalletAccountId.HasValue)
                    savedata.MerchantWalletAccount = WalletAccountDBHelper.GetWalletAccountById(merchantForAudit.WalletAccountId.GetValueOrDefault());
                if (savedata.MerchantWalletAccount == null && request.MerchantWalletAccount != null)
                    savedata.MerchantWalletAccount = new WalletAccount();
                serviceLogs.AppendLine("--- End Get GetWalletAccountById Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);


                serviceLogs.AppendLine("--- Start Get GetmVisaAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                if (merchantForAudit.mVisaAccountId.HasValue)
                    savedata.MerchantmVisaAccount = mVisaAccountDBHelper.GetmVisaAccount(merchantForAudit.mVisaAccountId.GetValueOrDefault());
                if (savedata.MerchantmVisaAccount == null && request.MerchantmVisaAccount != null)
                    savedata.MerchantmVisaAccount = new Common.DbPropertyLayer.mVisaAccount();
                serviceLogs.AppendLine("--- End Get GetmVisaAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get GetMerchantMDRByMerchantSettlementId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // When there is no settlement id, the MDR list is left as the new SaveMerchantReq
                // holds it, and is replaced by an empty list only if it is null and the request
                // has one.
                if (merchantForAudit.SettlementId.HasValue)
                    savedata.MerchantMDRListData = MerchantMDRDBHelper.GetMerchantMDRByMerchantSettlementId(merchantForAudit.SettlementId.GetValueOrDefault(), 0);
                if (savedata.MerchantMDRListData == null && request.MerchantMDRListData != null)
                    savedata.MerchantMDRListData = new List<MerchantMDR>();
                serviceLogs.AppendLine("--- End Get GetMerchantMDRByMerchantSettlementId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);


                serviceLogs.AppendLine("--- Start Get MomoPayAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                if (merchantForAudit.MomoPayAccountId.HasValue)
                {
                    savedata.MomoPayAccount = MomoPayAccountDbHelper.GetMomoPayAccount(merchantForAudit.MomoPayAccountId.GetValueOrDefault());

                }
                if (savedata.MomoPayAccount == null && request.MomoPayAccount != null)
                    savedata.MomoPayAccount = new MomoPayAccount();
                serviceLogs.AppendLine("--- End Get MomoPayAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get UPGAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                if (merchantForAudit.UPGAccountId.HasValue)
                {
                    // This lookup takes the nullable UPGAccountId itself rather than
                    // GetValueOrDefault.
                    savedata.UPGAccountData = UPGAccountDataDBHelper.GetUPGAccountData(merchantForAudit.UPGAccountId);
                }
                if (savedata.UPGAccountData == null && request.UPGAccountData != null)
                    savedata.UPGAccountData = new UPGAccountData();
                serviceLogs.AppendLine("--- End Get UPGAccount Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                serviceLogs.AppendLine("--- Start Get TokenizationAccountId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                if (merchantForAudit.TokenizationAccountId.HasValue)
                {
                    savedata.TokenizationAccount = TokenizationAccountDBHelper.GetTokenizationAccount(merchantForAudit.TokenizationAccountId.GetValueOrDefault());
                }
                if (savedata.TokenizationAccount == null && request.TokenizationAccount != null)
                    savedata.TokenizationAccount = new TokenizationAccount();
                serviceLogs.AppendLine("--- End Get TokenizationAccountId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);


                serviceLogs.AppendLine("--- Start Get GetAllMerchantMDRExceptionalByMerchantSettlementId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                // The exceptional list starts empty and is rebuilt by the merge below.
                savedata.MerchantMDRExceptional = new List<MerchantMDRExceptionalVM>();
                // Queried even when there is no settlement id, in which case id 0 is used.
                List<MerchantMDRExceptionalVM> merchantMDRExceptionalListDB = MerchantMDRExceptionalDBHelper.GetAllMerchantMDRExceptionalByMerchantSettlementId(merchantForAudit.SettlementId.GetValueOrDefault(), 0);
                serviceLogs.AppendLine("--- End Get GetAllMerchantMDRExceptionalByMerchantSettlementId Data from DB MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                serviceLogs.AppendLine("--- Start MerchantMDRExceptional MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // Merge rules. When both the stored and the request lists have entries, the stored
                // entry is used for each request id that matches, and a new entry is used for any
                // other. Stored entries the request did not mention are then appended. When only
                // the stored list has entries, the IsMDRExp flag decides the result. When only the
                // request has entries, they are copied.
                if (merchantMDRExceptionalListDB != null && merchantMDRExceptionalListDB.Any())
                {
                    if (request.MerchantMDRExceptional != null && request.MerchantMDRExceptional.Any())
                    {
                        foreach (MerchantMDRExceptionalVM requestMerchantMDRExceptional in request.MerchantMDRExceptional)
                        {
                            // A request entry with a positive Id refers to a stored row; if no
                            // stored row has that Id, the request's channel and terminal type are
                            // copied instead.
                            if (requestMerchantMDRExceptional.Id > 0)
                            {
                                MerchantMDRExceptionalVM MerchantMDRExceptionalItem = merchantMDRExceptionalListDB.FirstOrDefault(s => s.Id == requestMerchantMDRExceptional.Id);
                                if (MerchantMDRExceptionalItem != null)
                                {
                                    savedata.MerchantMDRExceptional.Add(MerchantMDRExceptionalItem);
                                }
                                else
                                {
                                    savedata.MerchantMDRExceptional.Add(new MerchantMDRExceptionalVM()
                                    {
                                        ChanelId = requestMerchantMDRExceptional.ChanelId,
                                        IsDeleted = false,
                                        TerminalTypeId = requestMerchantMDRExceptional.TerminalTypeId
                                    });
                                }
                            }
                            else
                            {
                                // A request entry with no Id is a new row, so only its channel,
                                // terminal type and IsDeleted = false are recorded.
                                savedata.MerchantMDRExceptional.Add(new MerchantMDRExceptionalVM()
                                {
                                    ChanelId = requestMerchantMDRExceptional.ChanelId,
                                    IsDeleted = false,
                                    TerminalTypeId = requestMerchantMDRExceptional.TerminalTypeId
                                });
                            }
                        }

                        // Example: stored ids {5, 7} and request [Id 5, Id 0] give [stored 5, new
                        // entry]. The collected ids then include 5 and the new entry's Id, so
                        // stored 7 is appended, giving three entries.
                        List<long> merchantMDRExpIds = new List<long>();
                        if (savedata.MerchantMDRExceptional.Any())
                        {
                            merchantMDRExpIds.AddRange(savedata.MerchantMDRExceptional.Select(d => d.Id));
                        }
                        var MerchantMDRExceptionalItemList = merchantMDRExceptionalListDB.Where(s => !merchantMDRExpIds.Contains(s.Id));

                        if (MerchantMDRExceptionalItemList != null && MerchantMDRExceptionalItemList.Any())
                        {
                            savedata.MerchantMDRExceptional.AddRange(MerchantMDRExceptionalItemList);

                        }
                    }
                    else
                    {
                        // With an empty request list, the stored list is kept when the merchant
                        // has MDR exceptions enabled, and the list becomes null otherwise.
                        if (request.Merchant.IsMDRExp)
                        {
                            savedata.MerchantMDRExceptional = merchantMDRExceptionalListDB;
                        }
                        else if (!request.Merchant.IsMDRExp)
                        {
                            savedata.MerchantMDRExceptional = null;
                        }
                    }
                }
                else
                {
                    // No stored rows: the request entries are copied with an empty RuleOrder, or
                    // the list is null when the request has none.
                    if (request.MerchantMDRExceptional != null && request.MerchantMDRExceptional.Any())
                    {
                        foreach (MerchantMDRExceptionalVM itemMDRExp in request.MerchantMDRExceptional)
                        {
                            savedata.MerchantMDRExceptional.Add(new MerchantMDRExceptionalVM()
                            {
                                ChanelId = itemMDRExp.ChanelId,
                                RuleOrder = string.Empty,
                                IsDeleted = false,
                                TerminalTypeId = itemMDRExp.TerminalTypeId
                            });
                        }
                    }
                    else
                    {
                        savedata.MerchantMDRExceptional = null;
                    }
                }
                serviceLogs.AppendLine("--- End MerchantMDRExceptional MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // The audit name lists are rebuilt from the merged list, so they describe the
                // final snapshot. A null list leaves them empty.
                MDRExceptionalListChannelForAudit = new List<string>();
                MDRExceptionalListTerminalTypeForAudit = new List<string>();
                if (savedata.MerchantMDRExceptional != null)
                {
                    foreach (var itemMDRExp in savedata.MerchantMDRExceptional)
                    {
                        MDRExceptionalListChannelForAudit.Add(((MDRTypes)itemMDRExp.ChanelId).ToString());
                        MDRExceptionalListTerminalTypeForAudit.Add(((TerminalTypes)itemMDRExp.TerminalTypeId).ToString());
                    }
                }
                serviceLogs.AppendLine("--- Start GetMerchantMDRExpTemplateByMerchantSettlementId MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                // Templates follow a similar merge to the exceptional list. The differences are
                // noted below.
                savedata.MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>();
                var merchantMDRExpTemplateDB = MerchantMDRExpTemplateDBHelper.GetMerchantMDRExpTemplateByMerchantSettlementId(merchantForAudit.SettlementId.GetValueOrDefault(), 0);
                if (merchantMDRExpTemplateDB != null && merchantMDRExpTemplateDB.Any())
                {
                    if (request.MerchantMDRExpTemplate != null && request.MerchantMDRExpTemplate.Any())
                    {
                        foreach (var merchantMDRExpTemp in request.MerchantMDRExpTemplate)
                        {
                            // Unlike the exceptional list, a request template with an unmatched Id
                            // adds nothing, and a template with no Id is not added at this step.
                            if (merchantMDRExpTemp.Id > 0)
                            {
                                MerchantMDRExpTemplate merchantMDRExpTemplateData = merchantMDRExpTemplateDB.FirstOrDefault(s => s.Id == merchantMDRExpTemp.Id);

                                if (merchantMDRExpTemplateData != null)
                                {
                                    savedata.MerchantMDRExpTemplate.Add(merchantMDRExpTemplateData);
                                }
                            }
                        }
                        List<long> merchantMDRExpTempIds = new List<long>();
                        if (savedata.MerchantMDRExpTemplate.Any())
                        {
                            merchantMDRExpTempIds.AddRange(savedata.MerchantMDRExpTemplate.Select(d => d.Id));
                        }
                        // Stored templates not yet matched by Id.
                        var merchantMDRExpTemplateItemList = merchantMDRExpTemplateDB.Where(s => !merchantMDRExpTempIds.Contains(s.Id));
                        if (merchantMDRExpTemplateItemList != null && merchantMDRExpTemplateItemList.Any())
                        {
                            if (request.MerchantMDRExpTemplate != null && request.MerchantMDRExpTemplate.Any())
                            {
                                foreach (var item in request.MerchantMDRExpTemplate)
                                {
                                    // Remaining stored templates are paired with request items by
                                    // channel and terminal type. For example, a request item
                                    // (channel 2, type 1) with Id 0 picks up an unmatched stored
                                    // template with channel 2 and type 1, if there is one.
                                    var merchantMDRExpTemplateItem = merchantMDRExpTemplateItemList.FirstOrDefault(s => s.ChanelId == item.ChanelId && s.TerminalTypeId == item.TerminalTypeId);
                                    if (merchantMDRExpTemplateItem != null)
                                    {
                                        savedata.MerchantMDRExpTemplate.Add(merchantMDRExpTemplateItem);
                                    }
                                }
                            }
                            else
                            {
                                savedata.MerchantMDRExpTemplate.AddRange(merchantMDRExpTemplateItemList);
                            }
                        }
                    }
                    else
                    {
                        // With an empty request list, the stored templates are kept when MDR
                        // exceptions are enabled. Otherwise the list is empty rather than null,
                        // unlike the exceptional list.
                        if (request.Merchant.IsMDRExp)
                        {
                            savedata.MerchantMDRExpTemplate = merchantMDRExpTemplateDB;
                        }
                        else
                        {
                            savedata.MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>();
                        }
                    }
                }
                else
                {
                    // No stored templates: the request templates are copied with an empty
                    // RuleOrder. With no request templates either, the list stays empty.
                    if (request.MerchantMDRExpTemplate != null && request.MerchantMDRExpTemplate.Any())
                    {
                        foreach (var itemMDRExp in request.MerchantMDRExpTemplate)
                        {
                            savedata.MerchantMDRExpTemplate.Add(new MerchantMDRExpTemplate()
                            {
                                ChanelId = itemMDRExp.ChanelId,
                                RuleOrder = string.Empty,
                                TerminalTypeId = itemMDRExp.TerminalTypeId
                            });
                        }
                    }
                }
                serviceLogs.AppendLine("--- End GetMerchantMDRExpTemplateByMerchantSettlementId MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

                // The template audit name lists are rebuilt from the final template list.
                MDRExceptionalListChannelTemplateForAudit = new List<string>();
                MDRExceptionalListTerminalTypeTemplateForAudit = new List<string>();
                if (savedata.MerchantMDRExpTemplate != null)
                {
                    foreach (var itemMDRExp in savedata.MerchantMDRExpTemplate)
                    {
                        MDRExceptionalListChannelTemplateForAudit.Add(((MDRTypes)itemMDRExp.ChanelId).ToString());
                        MDRExceptionalListTerminalTypeTemplateForAudit.Add(((TerminalTypes)itemMDRExp.TerminalTypeId).ToString());
                    }

                }

                if (savedata.Merchant != null)
                {
                    serviceLogs.AppendLine("--- Start GetMerchantAMSBalance MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                    // The balance limit comes from the merchant's AMS balance record. With no
                    // record, MaxBalanceLimit keeps its prior value, and the check below turns a
                    // null value into 0.
                    AMSBalance merchantAMSBalance = AMSBalanceDBHelper.GetMerchantAMSBalance(savedata.Merchant.MerchantRefId);
                    if (merchantAMSBalance != null)
                    {
                        int? decimalFraction = null;
                        // The currency setting is read for the request's bank id, not the stored
                        // merchant's. A missing or blank value passes null to GetDecimalFraction.
                        ConfParameter currencyConfigValue = SysConfigurationManager.GetDefaultCurrency(request.Merchant.BankId.GetValueOrDefault());
                        if (currencyConfigValue != null && !string.IsNullOrWhiteSpace(currencyConfigValue.ParamValue))
                        {
                            // Convert.ToInt32 throws a FormatException if ParamValue is not an
                            // integer string.
                            decimalFraction = Convert.ToInt32(currencyConfigValue.ParamValue);
                        }
                        int decimalFractionValue = CurrencyManagement.GetDecimalFraction(decimalFraction);
                        // The stored limit, or 0 when it is null, is converted with the value
                        // GetDecimalFraction returned.
                        savedata.MaxBalanceLimit = AmountConverter.ConvertFromPiaster(merchantAMSBalance.MaxBalanceLimit.GetValueOrDefault(), decimalFractionValue);
                    }
                    serviceLogs.AppendLine("--- End GetMerchantAMSBalance MerchantId: " + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);
                }

                if (savedata.MaxBalanceLimit == null)
                {
                    savedata.MaxBalanceLimit = 0;
                }

                List<MerchantDocuments> merchantDocumentsListDBTemp = new List<MerchantDocuments>();
                // A null result from the document lookup is treated as an empty list.
                List<MerchantDocuments> merchantDocumentsListDB = MerchantDocumentsDBHelper.GetAllMerchantDocuments(savedata.Merchant.MerchantRefId);
                if (merchantDocumentsListDB == null)
                    merchantDocumentsListDB = new List<MerchantDocuments>();
                MerchantDocuments itemMerchantDocumentNew = null;
                MerchantDocumentsListForAudit = new List<string>();
                if (request.MerchantDocuments != null)
                {
                    foreach (MerchantDocuments itemMerchantDocument in request.MerchantDocuments)
                    {
                        itemMerchantDocumentNew = null;
                        // A request document with a positive DocumentId is matched to its stored
                        // row. New or unmatched documents get an empty placeholder.
                        if (itemMerchantDocument.DocumentId > 0)
                        {
                            itemMerchantDocumentNew = merchantDocumentsListDB.FirstOrDefault(s => s.DocumentId == itemMerchantDocument.DocumentId);
                        }

                        if (itemMerchantDocumentNew == null)
                        {
                            itemMerchantDocumentNew = new MerchantDocuments();
                        }
                        merchantDocumentsListDBTemp.Add(itemMerchantDocumentNew);
                        MerchantDocumentsListForAudit.Add(itemMerchantDocument.FileName);
                    }
                }

                // The snapshot's documents follow the request's order and count, so stored
                // documents the request does not list are left out.
                savedata.MerchantDocuments = merchantDocumentsListDBTemp;
            }

            // On both paths, a merchant linked to an aggregator has no wallet account in the
            // snapshot.
            if (request.Merchant.AggregatorId.HasValue)
            {
                savedata.MerchantWalletAccount = null;
            }

            // savedata is created as a SaveMerchantReq, so this cast succeeds only when T is
            // SaveMerchantReq itself. For a derived T it throws an InvalidCastException.
            CurrentDataForAudit = (T)savedata;
            serviceLogs.AppendLine("--- End FillCurrentDataForAudit  MerchantId:" + request.Merchant.MerchantId + " - MerchantRefId: " + request.Merchant.MerchantRefId + " - Date " + DateTime.Now);

            // After the snapshot is stored, an existing merchant's data record is marked IsLocked
            // and saved when the caller's profile is present and is not an admin user. Admins and
            // new merchants skip this step.
            if (request.Merchant.MerchantRefId > 0 && profile != null && profile.UserType != SystemUserType.AdminUser.ToString())
            {
                MerchantData merchantData = MerchantDataDBHelper.GetMerchantDataByMerchantRefId(request.Merchant.MerchantRefId);
                if (merchantData != null)
                {
                    merchantData.IsLocked = true;
                    MerchantDataDBHelper.SaveMerchantData(merchantData);
                }
            }

        }
    }

}
