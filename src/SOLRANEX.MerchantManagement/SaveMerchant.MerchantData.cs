/*
 * Builds the merchant entity graph for a save: it turns mVisa on or off, attaches the merchant
 * data row and the account mappings, and queues templates for exceptional MDR charges. The three
 * methods share class members rather than passing results to each other. `merchantObj` collects
 * merchant-side entities. `terminalObj` collects terminals to save. `digitalQRTerminal` holds the
 * current digital QR terminal, and `serviceLogs` gathers timing lines. `CreatemVisaAccount`
 * changes both the request and the response, and returns the removed mVisa account id only when
 * mVisa is being switched off. `MerchantMDRExceptional` reads `merchantObj.SettlementId`, which
 * falls back to 0 when it is not set.
 */
using AutoMapper;
using Common.Constants;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Exception;
using Framework.Definitions.KeyMaster;
using Framework.Manager.Configuration;
using Framework.Manager.General;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using SOLRANEX.EntityDBHelper.Extentions;
using SOLRANEX.Utilities.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Transactions;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Create mVisaAccount Object
        /// </summary>
        /// <param name="requestParameter"></param>
        /// <param name="responseParameter"></param>
        /// <param name="existingMerchant"></param>
        /// <returns></returns>
        private long? CreatemVisaAccount(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // Stays null in every path except the disable branch, so callers get the previous
            // account id only when an existing mVisa merchant is saved with `IsmVisa` false.
            long? mVisaAccountID = null;

            // Create mVisa Account if mVisa is enabled
            if (requestParameter.Merchant.IsmVisa)
            {
                #region Digital QR .. Generate
                // Generate Digital QR for mVisa will be always primary
                serviceLogs.AppendLine($"--- Start GetDigitalQR at mVisa MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // The result is stored in the class member `digitalQRTerminal`, so later steps can
                // see it. Its `NodeId` later decides whether the terminal is treated as new (0) or
                // existing.
                digitalQRTerminal = GetDigitalQR(requestParameter, null, ismVisa: true);
                // The next steps ask the `MVisaBinMerchant` operation to assign an mVisa account
                // for this merchant, optionally tied to the QR terminal.
                serviceLogs.AppendLine($"--- End GetDigitalQR at mVisa MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                #endregion

                // Genrate MVisaBin for merchant
                serviceLogs.AppendLine($"--- Start MVisaBinMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // `AllowAnonymous` is set on this operation instance before `ExecuteOperation` is
                // called on it.
                MVisaBinMerchant mVisaBinMerchantOperation = new MVisaBinMerchant() { AllowAnonymous = true };
                // `BankId.Value` throws `InvalidOperationException` if the request has no
                // `BankId`. `IsMerchant` is fixed to true for this call.
                MVisaBinMerchantReq binMerchantReq = new MVisaBinMerchantReq()
                {
                    BankId = requestParameter.Merchant.BankId.Value,
                    IsSetmVisaBinRange = requestParameter.Merchant.IsSetmVisaBinRange,
                    IsMerchant = true,
                    AggregatorMerchantRefId = requestParameter.Merchant.AggregatorId
                };
                // `MerchantRefId` is only sent when it is positive, that is, for an already stored
                // merchant. For a new merchant (0) the request field keeps its default.
                if (requestParameter.Merchant.MerchantRefId > 0)
                    binMerchantReq.MerchantRefId = requestParameter.Merchant.MerchantRefId;
                // Likewise, the terminal node id is passed only when the QR terminal already
                // exists (`NodeId` > 0).
                if (digitalQRTerminal.NodeId > 0)
                    binMerchantReq.TerminalNodeId = digitalQRTerminal.NodeId;

                //Execute and get the data
                var mVisaMerchant = mVisaBinMerchantOperation.ExecuteOperation(binMerchantReq);
                // The returned `NewId` is the allocated account id. A null or non-positive value
                // means no id was handed out.
                serviceLogs.AppendLine($"--- Start MVisaBinMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                // Check if mVisaAccountID long is empty, For very Rare Senarios If mVisaBin has no Available Numbers
                if (mVisaMerchant.NewId == null || mVisaMerchant.NewId <= default(int))
                {
                    // Because this throws, the method never returns with `IsmVisa` true and no
                    // account id.
                    throw new SOLRANEXBusinessException(MwServerConstants.NoAvailableMVisaDataExceedRange);
                }

                // Adding mVisaAccountID to Merchant Object
                requestParameter.Merchant.mVisaAccountId = mVisaMerchant.NewId;

                // Update digitalQRTerminal mVisaAccountID with the same value and information
                digitalQRTerminal.mVisaAccountId = requestParameter.Merchant.mVisaAccountId;
                // The mVisa QR terminal is made the merchant's default terminal.
                digitalQRTerminal.IsDefaultTerminal = true;
                // Inside this branch `IsmVisa` is true, so `SuspendmVisa` is always set to false
                // here.
                digitalQRTerminal.SuspendmVisa = !requestParameter.Merchant.IsmVisa;

                // The mapped terminal is appended to `terminalObj`. The next block works on
                // `Last()`, which is this entry.
                terminalObj.Add(mapper.Map<Terminal>(digitalQRTerminal));
                // A `NodeId` of 0 marks a terminal not yet stored, so only then does it get a
                // primary merchant link and an initial active activation audit. An existing
                // terminal is added without these.
                if(digitalQRTerminal.NodeId == 0)
                {
                    terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant() { IsPrimary = true });
                    terminalObj.Last().TerminalActivationAudits.Add(new TerminalActivationAudit() { AuditDate = DateTime.Now, IsActive = true });
                }

                // Start send mVisa account object 
                serviceLogs.AppendLine($"--- Start GetmVisaAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // Get Merchant's Object
                (responseParameter as SaveMerchantRes).MerchantmVisaAccount = mVisaAccountDBHelper.GetmVisaAccount(requestParameter.Merchant.mVisaAccountId.GetValueOrDefault());
                // The account just read goes into the response. It is marked non-temporary, with a
                // fresh update time, only when it is not yet tied to a merchant (`MerchantRefId`
                // null). An account already linked is left unchanged.
                serviceLogs.AppendLine($"--- End GetmVisaAccount MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                // Updating mVisaAccount Temp Status to Indecates that this record is used in the merchant
                if ((responseParameter as SaveMerchantRes)?.MerchantmVisaAccount != null && (responseParameter as SaveMerchantRes).MerchantmVisaAccount.MerchantRefId == null)
                {
                    (responseParameter as SaveMerchantRes).MerchantmVisaAccount.IsTemp = false;
                    (responseParameter as SaveMerchantRes).MerchantmVisaAccount.LastUpdateDateTime = DateTime.Now;
                }
            }
            else if (existingMerchant != null && existingMerchant.IsmVisa && !requestParameter.Merchant.IsmVisa)
            {
                // Store mVisa Account in temp object
                mVisaAccountID = requestParameter.Merchant.mVisaAccountId;

                // Remove mVisa Account from Merchant Object
                requestParameter.Merchant.mVisaAccountId = null;

                #region Terminal .. Update any relative mVisa Digital QR
                // Fetch the existing digital QR
                serviceLogs.AppendLine($"--- Start GetMerchantDigitalQRTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                // By this point the old account id has been kept in `mVisaAccountID` for the
                // return value and cleared on the request. This reads the merchant's stored
                // digital QR terminal by `MerchantRefId`.
                var mVisaDigitalQRTerminal = TerminalDBHelper.GetMerchantDigitalQRTerminal(requestParameter.Merchant.MerchantRefId);
                serviceLogs.AppendLine($"--- End GetMerchantDigitalQRTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                // This will Trigger terminal object and all relative terminals should be updated with isMvisa = false and mVisaAccountId = null
                Common.DbPropertyLayer.Terminal terminal = null;

                // `terminal` is simply the fetched QR terminal, or null when the merchant has
                // none.
                if (mVisaDigitalQRTerminal != null)
                {
                    terminal = mVisaDigitalQRTerminal;
                }

                // With no stored QR terminal, nothing more is done for terminals, and only the
                // cleared account id and the return value remain.
                if (terminal != null)
                {
                    // mVisa is stripped from the terminal: no mVisa flag, no account link, not
                    // suspended. The terminal stays the default.
                    terminal.IsMVisa = false;
                    terminal.mVisaAccountId = null;
                    terminal.SuspendmVisa = false;
                    terminal.IsDefaultTerminal = true;

                    // Saving Terminal
                    serviceLogs.AppendLine($"--- Start SaveTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                    // The terminal is queued in `terminalObj` like new ones. Its activation audit
                    // carries the existing `NodeId`, since this terminal is already stored.
                    terminalObj.Add(mapper.Map<Terminal>(terminal));
                    terminalObj.Last().TerminalActivationAudits.Add(new TerminalActivationAudit() { AuditDate = DateTime.Now, IsActive = true, NodeId = terminal.NodeId });

                    serviceLogs.AppendLine($"--- End SaveTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                    #region Audit
                    serviceLogs.AppendLine($"--- Start TerminalSaveAudit MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    serviceLogs.AppendLine($"--- End TerminalSaveAudit MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    #endregion

                    // Count how many digital QR terminsl still relative to mVisa
                    serviceLogs.AppendLine($"--- Start CountDigitalQRRelatedTerminals MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    // Counts the digital QR entities linked to this terminal's node, using the
                    // same `NodeId`.
                    int entitesCount = CountDBHelper.GetEntityCount(CountEntities.DigitalQR, digQRNodeId: terminal.NodeId).Count;
                    serviceLogs.AppendLine($"--- End CountDigitalQRRelatedTerminals MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                    // If more digital qr relative to mVisa.. delete all of them
                    if (entitesCount > 0)
                    {
                        serviceLogs.AppendLine($"--- Start DeleteDigitalQRRelativeTerminalsFormVisa MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                        // Takes the node id of the QR terminal just reset.
                        TerminalDBHelper.DeleteDigitalQRRelativeTerminalsFormVisa(terminal.NodeId);
                        serviceLogs.AppendLine($"--- End DeleteDigitalQRRelativeTerminalsFormVisa MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    }
                }
                #endregion
            }

            // Null unless the disable branch ran, in which case it is the account id that was on
            // the request before clearing. That id may itself be null if the request carried none.
            return mVisaAccountID;
        }

        /// <summary>
        /// Merchant Data
        /// </summary>
        /// <param name="requestParameter"></param>
        /// <param name="existingMerchant"></param>
        private void MerchantData(T requestParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // Introduce link
            if (existingMerchant == null)
            {
                // The parent and aggregator ids from the request are looked up as merchant
                // records, and their `MerchantId` is stored. Each is null when the request id is
                // absent or the lookup returns null.
                decimal? parentMerchantId = requestParameter.Merchant.MerchantParentId != null ? MerchantDBHelper.GetMerchant(requestParameter.Merchant.MerchantParentId.Value, false)?.MerchantId : null;
                decimal? aggMerchantId = requestParameter.Merchant.AggregatorId != null ? MerchantDBHelper.GetMerchant(requestParameter.Merchant.AggregatorId.Value, false)?.MerchantId : null;

                // Approval fields depend on `CreatedUserID`. For example, with `CreatedUserID`
                // set, the approver becomes `CurrentUserId` and the approval date becomes now.
                // With it null, both stay null while the maker date is still copied.
                merchantObj.MerchantDatas.Add(mapper.Map<MerchantData>(new Common.DbPropertyLayer.MerchantData()
                {
                    BankId = requestParameter.Merchant.BankId.Value,
                    MerchantID = requestParameter.Merchant.MerchantId,
                    MakerUserId = requestParameter.CreatedUserID,
                    ApprovalUserId = requestParameter.CreatedUserID != null ? requestParameter.CurrentUserId : null,
                    MakerDate = requestParameter.MakerDate,
                    ApprovalDate = requestParameter.CreatedUserID != null ? DateTime.Now : (DateTime?)null,
                    MerchantEmail = requestParameter.MerchantUserEmail,
                    ParentMerchantId = parentMerchantId,
                    AggregatorMerchantId = aggMerchantId,
                    IsLocked = false
                }));

                // All account mappings below are applied only for new merchants. A stored merchant
                // keeps its accounts untouched here.
                merchantObj.TransactionLimit = mapper.Map<TransactionLimit>(requestParameter.MerchantTransactionLimit);
                merchantObj.MerchantSettlement = mapper.Map<MerchantSettlement>(requestParameter.MerchantSettlementData);
                // Must follow the settlement assignment, because the MDR list is attached to the
                // settlement object mapped just before.
                merchantObj.MerchantSettlement.MerchantMDRs = mapper.Map<List<MerchantMDR>>(requestParameter.MerchantMDRListData);
                merchantObj.ApplePayAccount = mapper.Map<ApplePayAccount>(requestParameter.ApplePayAccount);
                merchantObj.BenefitAccount = mapper.Map<BenefitAccount>(requestParameter.BenefitAccount);
                merchantObj.EPGAccount = mapper.Map<EPGAccount>(requestParameter.EPGAccount);
                merchantObj.UPGAccountData = mapper.Map<UPGAccountData>(requestParameter.UPGAccountData);
                merchantObj.MasterVisaAccount = mapper.Map<MasterVisaAccount>(requestParameter.MerchantMasterPassAccount);
                merchantObj.AggregatorAccount = mapper.Map<AggregatorAccount>(requestParameter.MerchantAggregatorAccount);
                merchantObj.TokenizationAccount = mapper.Map<TokenizationAccount>(requestParameter.TokenizationAccount);
                merchantObj.WalletAccount = mapper.Map<WalletAccount>(requestParameter.MerchantWalletAccount);
                merchantObj.TouchPointAccount = mapper.Map<TouchPointAccount>(requestParameter.TouchPointAccount);
                merchantObj.MoMoPayAccount = mapper.Map<MoMoPayAccount>(requestParameter.MomoPayAccount);
            }
            else
            {
                // For an existing merchant, the stored data row is loaded by `MerchantRefId`. If
                // none exists, no data row is added to `merchantObj`.
                Common.DbPropertyLayer.MerchantData exMData = MerchantDataDBHelper.GetMerchantDataByMerchantRefId(requestParameter.Merchant.MerchantRefId);

                if (exMData != null)
                {
                    // The links are resolved the same way as for a new merchant, so clearing a
                    // parent or aggregator in the request also clears it here.
                    decimal? parentMerchantId = requestParameter.Merchant.MerchantParentId != null ? MerchantDBHelper.GetMerchant(requestParameter.Merchant.MerchantParentId.Value, false)?.MerchantId : null;
                    decimal? aggMerchantId = requestParameter.Merchant.AggregatorId != null ? MerchantDBHelper.GetMerchant(requestParameter.Merchant.AggregatorId.Value, false)?.MerchantId : null;

                    // Only the update time, the two links and the lock flag change. Maker and
                    // approval fields keep their stored values.
                    exMData.UpdatedDate = DateTime.Now;
                    exMData.ParentMerchantId = parentMerchantId;
                    exMData.AggregatorMerchantId = aggMerchantId;
                    exMData.IsLocked = false;

                    // The refreshed row is mapped to the entity type and added to `merchantObj`'s
                    // collection.
                    merchantObj.MerchantDatas.Add(mapper.Map<MerchantData>(exMData));
                }
            }
        }

        /// <summary>
        /// Merchant MDR Exceptional
        /// </summary>
        /// <param name="requestParameter"></param>
        /// <param name="terminalTypeIds"></param>
        private void MerchantMDRExceptional(T requestParameter, out List<int> terminalTypeIds)
        {
            // For a stored merchant, existing exceptional MDR records for its settlement are
            // removed first, so the inserts below replace them. `SettlementId.Value` throws if the
            // settlement id is null.
            if (requestParameter.Merchant.MerchantRefId > 0)
            {
                // In order the delete the Setllement Record where Delete is not set to true
                // But Setllement will have Exceptional MDR records
                MerchantMDRExceptionalDBHelper.DeleteMerchantMDRExceptional(requestParameter.Merchant.SettlementId.Value);
            }

            // Distinct terminal type ids, in order of first appearance. An empty template list
            // gives an empty result and no inserts.
            terminalTypeIds = requestParameter.MerchantMDRExpTemplate.Select(m => m.TerminalTypeId).Distinct().ToList();

            foreach (var terminalType in terminalTypeIds)
            {
                /** select the MDR Template for each TerminalType and ChannelType and inserting the record */

                long mdrTemplateId = 0;
                // These per-channel ids start at 0 for each terminal type.
                long eCommMDRId = 0;
                long posMDRId = 0;

                long mobMDRId = 0;
                long digplMDRId = 0;

                // Reassigned for every template entry, so the exceptional rows below always attach
                // to the template of the current entry.
                EntityDBHelper.MerchantMDRExpTemplate merchantMDRExpTemplateMapped = new EntityDBHelper.MerchantMDRExpTemplate();
                foreach (var item in requestParameter.MerchantMDRExpTemplate.Where(n => n.TerminalTypeId == terminalType))
                {
                    #region Merchant MDR Template .. Adding
                    // Sets the settlement id on the request item itself, using 0 when
                    // `merchantObj` has no settlement id.
                    item.MerchantSettlementId = merchantObj.SettlementId.GetValueOrDefault();

                    merchantMDRExpTemplateMapped = mapper.Map<EntityDBHelper.MerchantMDRExpTemplate>(item);
                    // The template is queued through the current unit of work.
                    CurrentUow.MerchantMDRExpTemplate.Insert(merchantMDRExpTemplateMapped);

                    // `mdrTemplateId` is declared as 0 and not reassigned in this loop, so
                    // whichever channel matches receives 0.
                    switch (item.ChanelId)
                    {
                        case (int)ChannelTypes.EcommerceChannel:
                            eCommMDRId = mdrTemplateId;
                            break;
                        case (int)ChannelTypes.POSChannel:
                            posMDRId = mdrTemplateId;
                            break;
                        case (int)ChannelTypes.MobileChannel:
                            mobMDRId = mdrTemplateId;
                            break;
                        case (int)ChannelTypes.DigitalQRChannel:
                            digplMDRId = mdrTemplateId;
                            break;
                        default:
                            break;
                    }

                    #endregion

                    #region Merchant MDR Except.. Adding
                    // Exceptional rows are only built when the request list is non-null and
                    // non-empty. They are filtered to the current terminal type and to this
                    // template's channel.
                    if (requestParameter.MerchantMDRExceptional != null && requestParameter.MerchantMDRExceptional.Any())
                    {
                        foreach (var mdrExceptional in requestParameter.MerchantMDRExceptional.Where(n => n.TerminalTypeId == terminalType && n.ChanelId == item.ChanelId))
                        {
                            // Sets the template id on the request item according to its channel.
                            // Any channel not listed gets 0.
                            mdrExceptional.MerchantMDRExpTemplateId = mdrExceptional.ChanelId == (long)ChannelTypes.POSChannel ? posMDRId
                                : mdrExceptional.ChanelId == (long)ChannelTypes.MobileApplication ? mobMDRId
                                : mdrExceptional.ChanelId == (long)ChannelTypes.EcommerceChannel ? eCommMDRId
                                : mdrExceptional.ChanelId == (long)ChannelTypes.DigitalQRChannel ? digplMDRId : 0;

                            // The row that is actually stored takes its template link from the
                            // mapped template's `Id`. It keeps the request's `MDRGuid` when set,
                            // otherwise it gets a new Guid.
                            Common.DbPropertyLayer.MerchantMDRExceptional exceptionalMDROriginal = new Common.DbPropertyLayer.MerchantMDRExceptional()
                            {
                                AmountFrom = mdrExceptional.AmountFrom,
                                AmountTo = mdrExceptional.AmountTo,
                                BinFrom = mdrExceptional.BinFrom,
                                BinTo = mdrExceptional.BinTo,
                                CreateDate = DateTime.Now,
                                DateFrom = mdrExceptional.DateFrom,
                                DateTo = mdrExceptional.DateTo,
                                IsDeleted = mdrExceptional.IsDeleted,
                                MaxMDRLimits = mdrExceptional.MaxMDRLimits,
                                MDRFlat = mdrExceptional.MDRFlat,
                                MDRValue = mdrExceptional.MDRValue,
                                MerchantCatCodeId = mdrExceptional.MerchantCatCodeId,
                                MerchantId = mdrExceptional.MerchantId,
                                MerchantMDRExpTemplateId = merchantMDRExpTemplateMapped.Id,
                                MinMDRLimits = mdrExceptional.MinMDRLimits,
                                Id = mdrExceptional.Id,
                                TahweelScheme = mdrExceptional.TahweelScheme,
                                TerminalTypeId = terminalType,
                                MDRGuid = mdrExceptional.MDRGuid == default ? Guid.NewGuid() : mdrExceptional.MDRGuid,
                                InstallmentMonths = mdrExceptional.InstallmentMonths
                            };

                            // Each exceptional row is mapped and attached to the template's child
                            // collection, not inserted on its own.
                            EntityDBHelper.MerchantMDRExceptional mdrExceptionalMapped = mapper.Map<EntityDBHelper.MerchantMDRExceptional>(exceptionalMDROriginal);
                            merchantMDRExpTemplateMapped.MerchantMDRExceptionals.Add(mdrExceptionalMapped);
                        }

                        // `Insert` is called again for the same template object, now carrying its
                        // exceptional rows. This happens once per template entry that had a
                        // non-empty exceptional list.
                        CurrentUow.MerchantMDRExpTemplate.Insert(merchantMDRExpTemplateMapped);
                    }
                    #endregion
                }
            }
        }

    }
}
