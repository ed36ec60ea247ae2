/*
 * Carries out the steps of a merchant save: it clears account foreign keys the request leaves out,
 * rejects conflicting UPG and MoMo Pay accounts, inserts or updates the merchant and its payment
 * accounts through the unit of work, and links terminals to the merchant. The instance helpers
 * share the fields merchantObj, terminalObj, CurrentUow, mapper and serviceLogs.
 * HandlingSaveMerchant attaches newly inserted account entities to merchantObj, and the terminal
 * helpers read merchantObj's MerchantRefID and WalletAccount, so those must be set before the
 * terminal helpers run. The validation helpers throw SOLRANEXBusinessException to stop the save,
 * while the static balance-limit helper logs its errors and swallows them. Five of the helpers
 * write timestamped start and end lines to serviceLogs.
 */
using AutoMapper;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.Framework.core;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Manager;
using Framework.Manager.Authorization;
using MeezaDigitalIntegrationAdapter.Misc;
using MeezaDigitalIntegrationAdapter.QRParser;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using System.Web;
using Common.DbPropertyLayer.Excel;
using Framework.Definitions.Modules;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Pushes the merchant's maximum balance limit to the AMS service. Merchants flagged
        /// IsSVAAccount get the requested limit, and a null limit becomes 0; every other merchant
        /// gets 0. The method is static and reads only the request, so it does not depend on the
        /// save's instance state.
        /// </summary>
        public static void HandlingMerchantBalanceLimit(T requestParameter)
        {
            AMSService<AMSReq, AMSRes> amsService = new AMSService<AMSReq, AMSRes>();
            try
            {
                if (requestParameter.Merchant.IsSVAAccount)
                    amsService.UpdateMaxBalanceLimit(requestParameter.Merchant.MerchantRefId, requestParameter.Merchant.BankId, requestParameter.MaxBalanceLimit.GetValueOrDefault());
                else
                    amsService.UpdateMaxBalanceLimit(requestParameter.Merchant.MerchantRefId, requestParameter.Merchant.BankId, default(decimal));
            }
            catch (Exception ex)
            {
                // Failures are only logged and never rethrown, so a failed limit update does not
                // abort the rest of the save and the caller gets no signal of it.
                LogManager.LogException(ex);
            }
        }
        /// <summary>
        /// Saves the merchant's mVisa account once for each mPOS terminal in terminalObj. Before
        /// each save it stamps the account with the merchant's reference id and that terminal's
        /// node id. With no mPOS terminals, nothing is saved.
        /// </summary>
        private void UpdateTerminalsMVisaAcc(R responseParameter)
        {
            if (responseParameter.MerchantmVisaAccount != null)
            {
                // The same account object is reused on every pass, and only MerchantRefId and
                // TerminalNodeId change. With two mPOS terminals whose node ids are 10 and 11,
                // SavemVisaAccount is called twice, once with each id.
                foreach (var terminal in terminalObj.Where(s => s.TerminalTypeId == (int)SOLRANEX.TerminalManagement.TerminalType.mPOSTerminal))
                {
                    responseParameter.MerchantmVisaAccount.MerchantRefId = merchantObj.MerchantRefID;
                    responseParameter.MerchantmVisaAccount.TerminalNodeId = terminal.NodeId;
                    mVisaAccountDBHelper.SavemVisaAccount(responseParameter.MerchantmVisaAccount);
                }
            }
        }
        /// <summary>
        /// Reports the virtual POS terminal's node id in the response when a VPOS user is to be
        /// created. Each matching terminal overwrites the value, so with terminals 4 and 9 in that
        /// order the response carries 9. With no such terminal, VposTerminalNodeId keeps its
        /// previous value.
        /// </summary>
        private void UpdateVposTerminal(R responseParameter, bool createVposUser)
        {
            if (createVposUser)
            {
                foreach (var terminal in terminalObj.Where(s => s.TerminalTypeId == (int)SOLRANEX.TerminalManagement.TerminalType.VPOSVirtualTerminal))
                {
                    responseParameter.VposTerminalNodeId = terminal.NodeId;
                }
            }
        }
        /// <summary>
        /// Links every terminal in terminalObj to the saved merchant and queues each one on the
        /// unit of work. It reads merchantObj.MerchantRefID and, when a wallet account was sent,
        /// merchantObj.WalletAccount.Id, so the merchant object must carry those values before this
        /// runs.
        /// </summary>
        private void UpdateTerminalsWithWalletAccId(T requestParameter)
        {
            if (terminalObj.Any())
            {
                foreach (var terminal in terminalObj)
                {
                    // Stamps each terminal-merchant link of this terminal with the merchant's
                    // reference id, so the links follow the merchant being saved.
                    terminal.TerminalMerchants.ToList().ForEach(s => s.MerchantRefID = merchantObj.MerchantRefID);
                    // Only mPOS terminals take the wallet account, and only when the request sent
                    // one.
                    if (requestParameter.MerchantWalletAccount != null && terminal.TerminalTypeId == (int)SOLRANEX.TerminalManagement.TerminalType.mPOSTerminal)
                    {
                        terminal.WalletAccountId = merchantObj.WalletAccount.Id;
                    }
                    // A node id of 0 marks a terminal that has not been stored yet, so it is
                    // inserted; any other id updates the existing row.
                    if (terminal.NodeId == 0)
                        CurrentUow.Terminal.Insert(terminal);
                    else
                        CurrentUow.Terminal.Update(terminal);
                }
            }
        }
        /// <summary>
        /// Clears the merchant's account foreign keys for each account section that the request
        /// leaves null. This keeps the merchant row from pointing at an account the request no
        /// longer carries. Sections that are present keep whatever id the merchant already has. The
        /// method writes nothing to the database; the cleared ids only matter once
        /// requestParameter.Merchant is saved.
        /// </summary>
        private void UpdateMerchantAccounts(T requestParameter)
        {
            if (requestParameter.MerchantTransactionLimit == null)
                requestParameter.Merchant.TransactionLimitId = default(long?);
            if (requestParameter.MerchantSettlementData == null)
                requestParameter.Merchant.SettlementId = default(int?);
            if (requestParameter.ApplePayAccount == null)
                requestParameter.Merchant.ApplePayAccountId = default(long?);
            if (requestParameter.BenefitAccount == null)
                requestParameter.Merchant.BenefitAccountId = default(int?);
            if (requestParameter.EPGAccount == null)
                requestParameter.Merchant.EPGAccountId = default(long?);
            if (requestParameter.UPGAccountData == null)
                requestParameter.Merchant.UPGAccountId = default(long?);
            if (requestParameter.MerchantMasterPassAccount == null)
                requestParameter.Merchant.MasterPathAccountId = default(long?);
            if (requestParameter.MerchantAggregatorAccount == null)
                requestParameter.Merchant.AggregatorAccountId = default(long?);
            if (requestParameter.TokenizationAccount == null)
                requestParameter.Merchant.TokenizationAccountId = default(long?);
            if (requestParameter.MerchantWalletAccount == null)
                requestParameter.Merchant.WalletAccountId = default(long?);
            if (requestParameter.MerchantmVisaAccount == null)
                requestParameter.Merchant.mVisaAccountId = default(long?);
            if (requestParameter.TouchPointAccount == null)
                requestParameter.Merchant.TouchPointAccountId = default(long?);
            if (requestParameter.MomoPayAccount == null)
                requestParameter.Merchant.MomoPayAccountId = default(long?);
        }
        /// <summary>
        /// Persists the merchant through the unit of work. When there is no existing row,
        /// merchantObj alone is inserted. For an existing merchant, its merchant data, transaction
        /// limit, settlement, MDR rows and each payment account are written separately, and then
        /// the merchant itself is updated.
        /// </summary>
        private void HandlingSaveMerchant(T requestParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            if (existingMerchant == null)
                CurrentUow.Merchant.Insert(merchantObj);
            else
            {
                CurrentUow.MerchantData.UpdateRange(merchantObj.MerchantDatas);
                CurrentUow.TransactionLimit.Update(mapper.Map<SOLRANEX.EntityDBHelper.TransactionLimit>(requestParameter.MerchantTransactionLimit));
                CurrentUow.MerchantSettlement.Update(mapper.Map<SOLRANEX.EntityDBHelper.MerchantSettlement>(requestParameter.MerchantSettlementData));
                // MDR rows are split by id: id 0 means a new row, which is inserted, and any other
                // id is updated. For ids 0, 5 and 0, that gives two inserts and one update.
                CurrentUow.MerchantMDR.InsertRange(mapper.Map<List<SOLRANEX.EntityDBHelper.MerchantMDR>>(requestParameter.MerchantMDRListData.Where(s => s.Id == 0)));
                CurrentUow.MerchantMDR.UpdateRange(mapper.Map<List<SOLRANEX.EntityDBHelper.MerchantMDR>>(requestParameter.MerchantMDRListData.Where(s => s.Id != 0)));
                var applePayAccount = mapper.Map<SOLRANEX.EntityDBHelper.ApplePayAccount>(requestParameter.ApplePayAccount);
                // Each account follows the same pattern. A sent account with id 0 is inserted and
                // attached to merchantObj, so the merchant update links the new row; otherwise the
                // mapped account is updated.
                if (requestParameter.ApplePayAccount != null && requestParameter.ApplePayAccount.Id == 0)
                {
                    CurrentUow.ApplePayAccount.Insert(applePayAccount);
                    merchantObj.ApplePayAccount = applePayAccount;
                }
                else
                    CurrentUow.ApplePayAccount.Update(applePayAccount);

                var benefitAccount = mapper.Map<SOLRANEX.EntityDBHelper.BenefitAccount>(requestParameter.BenefitAccount);
                if (requestParameter.BenefitAccount != null && requestParameter.BenefitAccount.Id == 0)
                {
                    CurrentUow.BenefitAccount.Insert(benefitAccount);
                    merchantObj.BenefitAccount = benefitAccount;
                }
                else
                    CurrentUow.BenefitAccount.Update(benefitAccount);

                var epgAccount = mapper.Map<SOLRANEX.EntityDBHelper.EPGAccount>(requestParameter.EPGAccount);
                if (requestParameter.EPGAccount != null && requestParameter.EPGAccount.Id == 0)
                {
                    CurrentUow.EPGAccount.Insert(epgAccount);
                    merchantObj.EPGAccount = epgAccount;
                }
                else
                    CurrentUow.EPGAccount.Update(epgAccount);

                var upgAccount = mapper.Map<SOLRANEX.EntityDBHelper.UPGAccountData>(requestParameter.UPGAccountData);
                if (requestParameter.UPGAccountData != null && requestParameter.UPGAccountData.Id == 0)
                {
                    CurrentUow.UPGAccountData.Insert(upgAccount);
                    merchantObj.UPGAccountData = upgAccount;
                }
                else
                    CurrentUow.UPGAccountData.Update(upgAccount);

                var masterPassAccount = mapper.Map<SOLRANEX.EntityDBHelper.MasterVisaAccount>(requestParameter.MerchantMasterPassAccount);
                if (requestParameter.MerchantMasterPassAccount != null && requestParameter.MerchantMasterPassAccount.Id == 0)
                {
                    CurrentUow.MasterVisaAccount.Insert(masterPassAccount);
                    merchantObj.MasterVisaAccount = masterPassAccount;
                }
                else
                    CurrentUow.MasterVisaAccount.Update(masterPassAccount);

                var aggregatorAccount = mapper.Map<SOLRANEX.EntityDBHelper.AggregatorAccount>(requestParameter.MerchantAggregatorAccount);
                if (requestParameter.MerchantAggregatorAccount != null && requestParameter.MerchantAggregatorAccount.Id == 0)
                {
                    CurrentUow.AggregatorAccount.Insert(aggregatorAccount);
                    merchantObj.AggregatorAccount = aggregatorAccount;
                }
                else
                    CurrentUow.AggregatorAccount.Update(aggregatorAccount);

                var tokenizationAccount = mapper.Map<SOLRANEX.EntityDBHelper.TokenizationAccount>(requestParameter.TokenizationAccount);
                if (requestParameter.TokenizationAccount != null && requestParameter.TokenizationAccount.Id == 0)
                {
                    CurrentUow.TokenizationAccount.Insert(tokenizationAccount);
                    merchantObj.TokenizationAccount = tokenizationAccount;
                }
                else
                    CurrentUow.TokenizationAccount.Update(tokenizationAccount);

                // Attaching the new wallet here gives merchantObj.WalletAccount the entity whose
                // Id UpdateTerminalsWithWalletAccId reads.
                var walletAccount = mapper.Map<SOLRANEX.EntityDBHelper.WalletAccount>(requestParameter.MerchantWalletAccount);
                if (requestParameter.MerchantWalletAccount != null && requestParameter.MerchantWalletAccount.Id == 0)
                {
                    CurrentUow.WalletAccount.Insert(walletAccount);
                    merchantObj.WalletAccount = walletAccount;
                }
                else
                    CurrentUow.WalletAccount.Update(walletAccount);

                var touchPointAccount = mapper.Map<SOLRANEX.EntityDBHelper.TouchPointAccount>(requestParameter.TouchPointAccount);
                if (requestParameter.TouchPointAccount != null && requestParameter.TouchPointAccount.Id == 0)
                {
                    CurrentUow.TouchPointAccount.Insert(touchPointAccount);
                    merchantObj.TouchPointAccount = touchPointAccount;
                }
                else
                    CurrentUow.TouchPointAccount.Update(touchPointAccount);

                var momoPayAccount = mapper.Map<SOLRANEX.EntityDBHelper.MoMoPayAccount>(requestParameter.MomoPayAccount);
                if (requestParameter.MomoPayAccount != null && requestParameter.MomoPayAccount.Id == 0)
                {
                    CurrentUow.MoMoPayAccount.Insert(momoPayAccount);
                    merchantObj.MoMoPayAccount = momoPayAccount;
                }
                else
                    CurrentUow.MoMoPayAccount.Update(momoPayAccount);

                // Runs last, so the accounts attached above are in place when the merchant is
                // updated.
                CurrentUow.Merchant.Update(merchantObj);
            }
        }
        /// <summary>
        /// Rejects a UPG merchant id that already belongs to a different merchant. The lookup runs
        /// whenever UPG data is sent, but the request fails only when all of these hold: a merchant
        /// is found, its MerchantId differs from the request's, the UPG id is non-zero, and the
        /// merchant is flagged IsUPG. For example, UPG id 123 held by another merchant throws
        /// UPGAccountDataAlreadyExists, while the same id held by this merchant passes.
        /// </summary>
        private void CheckingUPGMerchantAccount(T requestParameter)
        {
            if (requestParameter.UPGAccountData != null)
            {
                serviceLogs.AppendLine($"--- Start GetMerchantByUPGMerchantId MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // The numeric UPG merchant id is looked up as a string.
                var merchant = UPGAccountDataDBHelper.GetMerchantByUPGMerchantId(requestParameter.UPGAccountData.UPGMerchantId.ToString());
                if (merchant != null && merchant.MerchantId != requestParameter.Merchant.MerchantId && requestParameter.UPGAccountData.UPGMerchantId != 0 && requestParameter.Merchant.IsUPG)
                {
                    // Throwing skips the end line below, so a log with a start line but no end
                    // line points to this rejection or to a failed lookup.
                    throw new SOLRANEXBusinessException(MwServerConstants.UPGAccountDataAlreadyExists);
                }
                serviceLogs.AppendLine($"--- End GetMerchantByUPGMerchantId MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }
        }
        /// <summary>
        /// Calls RegisterForApplePay only when the Apple Pay account has no internal merchant
        /// identifier yet. An account that already carries one is left alone, so saving it again
        /// does not register it again.
        /// </summary>
        private void SaveApplePay(T requestParameter)
        {
            if (requestParameter.ApplePayAccount != null)
            {
                serviceLogs.AppendLine($"--- Start SaveApplePayAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                if (string.IsNullOrWhiteSpace(requestParameter.ApplePayAccount.InternalMerchantIdentifier))
                {
                    RegisterForApplePay(requestParameter);
                }
                serviceLogs.AppendLine($"--- End SaveApplePayAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }
        }
        /// <summary>
        /// When the request's merchant is flagged IsDeleted, runs the delete path and returns true;
        /// otherwise it does nothing and returns false. The result tells the caller whether the
        /// delete path was taken.
        /// </summary>
        private bool HandlingDeleteMerchant(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            if (requestParameter.Merchant.IsDeleted)
            {
                serviceLogs.AppendLine($"--- Start DeleteMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                DeleteMerchant(requestParameter, responseParameter, existingMerchant);
                serviceLogs.AppendLine($"--- End DeleteMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// When an existing merchant's MerchantId is changed, rewrites the stored references from
        /// the old id to the new one through MerchantDBHelper. A new merchant (existingMerchant
        /// null) or an unchanged id skips this step.
        /// </summary>
        private void UpdateMerchantIdReferences(T requestParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            if (existingMerchant != null && requestParameter.Merchant.MerchantId != existingMerchant.MerchantId)
            {
                serviceLogs.AppendLine($"--- Start UpdateMerchantIdReferences MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                MerchantDBHelper.UpdateMerchantIdReferences(existingMerchant.MerchantId, requestParameter.Merchant.MerchantId);
                serviceLogs.AppendLine($"--- End UpdateMerchantIdReferences MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }
        }
        /// <summary>
        /// Within a bank, allows at most one MoMo Pay account to hold each of the master, delivery,
        /// commission and logistic-fees roles, and at most one to enable the QR generator. The
        /// check runs only for merchants flagged IsMoMoPay that send an account with at least one
        /// of the four role flags set.
        /// </summary>
        private void MoMoPayAccount(T requestParameter)
        {
            if (requestParameter.Merchant.IsMoMoPay && requestParameter.MomoPayAccount != null)
            {
                serviceLogs.AppendLine($"--- Start SaveMOMOPayAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // Max accounts by type == 1
                if (requestParameter.MomoPayAccount.IsMaster || requestParameter.MomoPayAccount.IsDelivery || requestParameter.MomoPayAccount.IsCommission || requestParameter.MomoPayAccount.IsLogisticFees)
                {
                    // A merchant without a bank id queries bank 0. A null or empty result skips
                    // every check below.
                    var momoPayAccounts = MomoPayAccountDbHelper.solranex_GetIsMasterOrIsDeliveryOrIsLogisticFeesMerchantsInBank(requestParameter.Merchant.BankId ?? 0);
                    if (momoPayAccounts != null && momoPayAccounts.Count > 0)
                    {
                        // Saving again the account that already holds a role passes, because its
                        // Id matches; any other account fails. For example, if the bank's master
                        // account has Id 7, a request with IsMaster and Id 7 passes, while Id 0 (a
                        // new account) or Id 8 throws InValidMomoPayData.
                        if (requestParameter.MomoPayAccount.IsMaster && momoPayAccounts.Any(x => x.IsMaster) && requestParameter.MomoPayAccount.Id != momoPayAccounts.FirstOrDefault(x => x.IsMaster).Id)
                            throw new SOLRANEXBusinessException(MwServerConstants.InValidMomoPayData);
                        if (requestParameter.MomoPayAccount.IsDelivery && momoPayAccounts.Any(x => x.IsDelivery) && requestParameter.MomoPayAccount.Id != momoPayAccounts.FirstOrDefault(x => x.IsDelivery).Id)
                            throw new SOLRANEXBusinessException(MwServerConstants.InValidMomoPayData);
                        if (requestParameter.MomoPayAccount.IsCommission && momoPayAccounts.Any(x => x.IsCommission) && requestParameter.MomoPayAccount.Id != momoPayAccounts.FirstOrDefault(x => x.IsCommission).Id)
                            throw new SOLRANEXBusinessException(MwServerConstants.InValidMomoPayData);
                        if (requestParameter.MomoPayAccount.IsLogisticFees && momoPayAccounts.Any(x => x.IsLogisticFees) && requestParameter.MomoPayAccount.Id != momoPayAccounts.FirstOrDefault(x => x.IsLogisticFees).Id)
                            throw new SOLRANEXBusinessException(MwServerConstants.InValidMomoPayData);

                        // The QR generator check sits inside the role-flag guard, so an account
                        // that enables the generator without any of the four role flags is not
                        // checked here.
                        if (requestParameter.MomoPayAccount.EnableMomoQRGenerator && momoPayAccounts.Any(x => x.EnableMomoQRGenerator) &&
                            requestParameter.MomoPayAccount.Id != momoPayAccounts.FirstOrDefault(x => x.EnableMomoQRGenerator).Id)
                            throw new SOLRANEXBusinessException(MwServerConstants.InValidMomoPayData);
                    }
                }
                serviceLogs.AppendLine($"--- End SaveMOMOPayAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }
        }
    }
}
