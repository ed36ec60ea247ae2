/*
 * Builds the terminal entities a merchant save needs and queues them in the shared terminalObj
 * list, each new one with a primary TerminalMerchant link and an active TerminalActivationAudit.
 * Web and VPOS terminals are added when PayLink or VPOS turns on and no terminal of that type is
 * stored yet. HandleMeezaDigital picks a Tahweel register, update or unregister call from the
 * stored wallet state and throws on a false result. MerchantTokenization takes the first queued
 * terminal when there is one, so its outcome depends on which methods ran before it. The
 * PrivoraPay step merges every stored terminal into the list and clears the flag on all of them.
 */
using AutoMapper;
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.IntegrationMessages.BraroniaTokenization;
using Common.Message.MerchantMessages;
using Common.Message.TerminalMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using System;
using System.Linq;
using static Common.Constants.BusinessExceptionConstants;
using static Common.Constants.CommonConstants;
using static Common.Constants.GeneralDataCodesConstants;
using static System.String;
using Merchant = Common.DbPropertyLayer.Merchant;
using Terminal = Common.DbPropertyLayer.Terminal;
using EntityTerminal = SOLRANEX.EntityDBHelper.Terminal;
using TerminalMerchant = SOLRANEX.EntityDBHelper.TerminalMerchant;
using TerminalActivationAudit = SOLRANEX.EntityDBHelper.TerminalActivationAudit;
using VposTerminalConfig = SOLRANEX.EntityDBHelper.VposTerminalConfig;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Returns the id of the web terminal it creates, or zero when it creates none. It acts
        /// when PayLink is requested for a new merchant, or when the stored merchant has PayLink
        /// off and the request turns it on. Example: stored IsPayLink false, request true, one
        /// stored Web terminal gives a count of 1, so create becomes false and the method returns
        /// zero.
        /// </summary>
        private decimal AddWebTerminal(T requestParameter, Merchant existingMerchant)
        {
            if ((existingMerchant == null && requestParameter.Merchant.IsPayLink) ||
                (existingMerchant != null && existingMerchant.IsPayLink == false &&
                 requestParameter.Merchant.IsPayLink))
            {
                serviceLogs.AppendLine(
                    $"--- Start Add WebTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                var create = true;
                if (existingMerchant != null)
                {
                    // Counts the merchant's stored terminals of type Web. A null result or a count
                    // of zero leaves create true, so a terminal is built.
                    var webTerminal = CountDBHelper.GetEntityCount(CountEntities.TerminalCount, 0L, 0, 0,
                        existingMerchant.MerchantRefId, null, null, null,
                        (int)TerminalTypes.Web);
                    if (webTerminal != null && webTerminal.Count > 0)
                    {
                        create = false;
                    }
                }

                if (create)
                {
                    // The one-argument overload builds the terminal, which is then mapped to an
                    // entity. The next lines use Last() to reach the entity just queued and give
                    // it the primary link and an active audit.
                    var terminal = AddWebTerminal(requestParameter);
                    terminalObj.Add(mapper.Map<EntityTerminal>(terminal));
                    terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant { IsPrimary = true });
                    terminalObj.Last().TerminalActivationAudits
                        .Add(new TerminalActivationAudit
                            { AuditDate = DateTime.Now, IsActive = true });
                    // Returning here skips the End log line below, so that line is written only
                    // when an existing Web terminal blocked creation.
                    return terminal.TerminalId;
                }

                serviceLogs.AppendLine(
                    $"--- End Add WebTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }

            // Reached when PayLink was not switched on or a Web terminal already exists; callers
            // get zero rather than a terminal id.
            return decimal.Zero;
        }

        /// <summary>
        /// Returns null when no Tahweel call is made and true when the call succeeds. A false
        /// result throws with the message set by the out parameter of whichever call ran.
        /// </summary>
        private bool? HandleMeezaDigital(T requestParameter, R responseParameter, Merchant existingMerchant, string registrationMessage)
        {
            bool? result = null;
            // For a new merchant, a wallet account in the request registers the merchant with
            // Tahweel. Otherwise IsTahweel together with an AggregatorId registers a terminal.
            // With neither, result stays null.
            if (existingMerchant == null)
            {
                // Create new Tahweel merchant
                if (requestParameter.MerchantWalletAccount != null)
                {
                    serviceLogs.AppendLine($"--- Start RegisterMerchantForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    result = RegisterMerchantForTahweel(requestParameter, responseParameter, out registrationMessage);
                    serviceLogs.AppendLine($"--- End RegisterMerchantForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                }
                // Create new Tahweel Terminal
                else if (requestParameter.Merchant.IsTahweel && requestParameter.Merchant.AggregatorId.HasValue)
                {
                    serviceLogs.AppendLine($"--- Start RegisterTerminalForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    result = RegisterTerminalForTahweel(requestParameter, responseParameter, out registrationMessage);
                    serviceLogs.AppendLine($"--- End RegisterTerminalForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                }
            }
            else
            {
                // The existing merchant's stored wallet is loaded only when it has a
                // WalletAccountId. If no wallet row is found, nothing is called and result stays
                // null.
                if (existingMerchant.WalletAccountId.HasValue)
                {
                    serviceLogs.AppendLine($"--- Start GetWalletAccountById DB MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    var merchantWallet = WalletAccountDBHelper.GetWalletAccountById((long)existingMerchant.WalletAccountId);
                    serviceLogs.AppendLine($"--- End GetWalletAccountById DB MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    if (merchantWallet != null)
                    {
                        if (requestParameter.MerchantWalletAccount != null)
                        {
                            // Updates run only for merchants without an aggregator. A wallet that
                            // lacks a Tahweel merchant id throws UpdateMerchantAtTahweelError
                            // before any remote call is made.
                            if (!existingMerchant.AggregatorId.HasValue)
                            {
                                if (IsNullOrWhiteSpace(merchantWallet.MerchantIdTahweel))
                                {
                                    throw new SOLRANEXBusinessException(UpdateMerchantAtTahweelError);
                                }
                                var isDifferentMerchantObject =
                                    IsDifferentMerchantObject(requestParameter, existingMerchant, merchantWallet);

                                // True when the merchant id, the IsTahweel flag or the
                                // IsTerminalsActive flag differs between the stored merchant and
                                // the request.
                                var isMerchantIdChangedOrTahweelEnabled =
                                    (existingMerchant.MerchantId != requestParameter.Merchant.MerchantId ||
                                     existingMerchant.IsTahweel != requestParameter.Merchant.IsTahweel) ||
                                    existingMerchant.IsTerminalsActive !=
                                    requestParameter.Merchant.IsTerminalsActive;

                                if (isDifferentMerchantObject || isMerchantIdChangedOrTahweelEnabled)
                                {
                                    // True when only those three fields changed and
                                    // IsDifferentMerchantObject found nothing else. Example: the
                                    // details are unchanged and IsTahweel goes from true to false,
                                    // so onlyTahweelOn is true and the update is told so.
                                    var onlyTahweelOn =
                                        !isDifferentMerchantObject && isMerchantIdChangedOrTahweelEnabled;
                                    serviceLogs.AppendLine($"--- Start GetMerchantDigitalQRTerminal DB MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    // The stored digital QR terminal is fetched so that its
                                    // SuspendTahweel flag mirrors the request. Example: a request
                                    // with IsTahweel false sets SuspendTahweel to true.
                                    var merchantDigitalQrTerminal =
                                        TerminalDBHelper.GetMerchantDigitalQRTerminal(existingMerchant
                                            .MerchantRefId);

                                    serviceLogs.AppendLine($"--- End GetMerchantDigitalQRTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                                    merchantDigitalQrTerminal.SuspendTahweel =
                                        !requestParameter.Merchant.IsTahweel;
                                    serviceLogs.AppendLine($"--- Start UpdateMerchantForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    // Passes the stored merchant id, not the requested one, along
                                    // with the terminal whose SuspendTahweel was just set.
                                    result = UpdateMerchantForTahweel(requestParameter,
                                        existingMerchant.MerchantId,
                                        onlyTahweelOn,
                                        merchantDigitalQrTerminal, out registrationMessage);
                                    serviceLogs.AppendLine($"--- End UpdateMerchantForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    // After the update the QR terminal is marked default and
                                    // queued with an active audit that carries its existing
                                    // NodeId. Unlike the new terminals, it gets no
                                    // TerminalMerchant link.
                                    merchantDigitalQrTerminal.IsDefaultTerminal = true;
                                    serviceLogs.AppendLine($"--- Start SaveTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    terminalObj.Add(mapper.Map<EntityTerminal>(merchantDigitalQrTerminal));
                                    terminalObj.Last().TerminalActivationAudits.Add(new TerminalActivationAudit
                                    {
                                        AuditDate = DateTime.Now,
                                        IsActive = true,
                                        NodeId = merchantDigitalQrTerminal.NodeId
                                    });
                                    serviceLogs.AppendLine($"--- End SaveTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    serviceLogs.AppendLine($"--- Start TerminalSaveAudit MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                    serviceLogs.AppendLine($"--- End TerminalSaveAudit MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                }
                            }
                        }
                        else
                        {
                            // The wallet exists but the request carries no wallet account. Only a
                            // request with Tahweel switched off unregisters the merchant;
                            // otherwise result stays null.
                            if (!requestParameter.Merchant.IsTahweel)
                            {
                                serviceLogs.AppendLine($"--- Start UnRegisterMerchantFromTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                                result = UnRegisterMerchantFromTahweel(requestParameter,
                                    existingMerchant.MerchantId, merchantWallet, false, out registrationMessage);
                                serviceLogs.AppendLine($"--- End UnRegisterMerchantFromTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                            }
                        }
                    }
                }
                else
                {
                    // An existing merchant with no stored wallet id follows the same choice as a
                    // new merchant: register the merchant if a wallet account is supplied, else
                    // register a terminal if IsTahweel is set and an aggregator is present.
                    if (requestParameter.MerchantWalletAccount != null)
                    {
                        serviceLogs.AppendLine($"--- Start SaveMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                        result = RegisterMerchantForTahweel(requestParameter, responseParameter, out registrationMessage);
                        serviceLogs.AppendLine($"--- End SaveMerchant MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    }
                    else if (requestParameter.Merchant.IsTahweel &&
                             requestParameter.Merchant.AggregatorId.HasValue)
                    {
                        serviceLogs.AppendLine($"--- Start RegisterTerminalForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                        result = RegisterTerminalForTahweel(requestParameter, responseParameter, out registrationMessage);
                        serviceLogs.AppendLine($"--- End RegisterTerminalForTahweel MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                    }
                }
            }

            // A null result (no call made) and a true result pass through unchanged. Only an
            // explicit false throws.
            if (result.HasValue && !result.Value)
            {
                throw new SOLRANEXBusinessException(registrationMessage);
            }

            return result;
        }

        /// <summary>
        /// Returns true when it creates a VPOS terminal; otherwise it returns the caller's
        /// createVposUser unchanged. Example: outside Production it returns the argument as given.
        /// </summary>
        private bool VPOSTerminal(T requestParameter, Merchant existingMerchant, bool createVposUser)
        {
            
            // The environment check wraps both branches in its parentheses, so nothing happens
            // outside Production. Within Production it acts for a new merchant with VPOSEnabled,
            // or for an existing merchant whose stored VPOSEnabled is false while the request sets
            // it.
            if (SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.Production.ToString()) && (existingMerchant == null && requestParameter.Merchant.VPOSEnabled ||
                (existingMerchant != null && existingMerchant.VPOSEnabled== false &&
                                            requestParameter.Merchant.VPOSEnabled)))
            {
                serviceLogs.AppendLine(
                   $"--- Start Add VposTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                var create = true;
                if (existingMerchant != null)
                {
                    // Counts the stored VPOS terminals. Any count above zero stops creation,
                    // though the start and end log lines are still written.
                    var vposTerminal = CountDBHelper.GetEntityCount(CountEntities.TerminalCount, 0L, 0, 0,
                        existingMerchant.MerchantRefId, null, null, null,
                        (int)TerminalTypes.VPOS);
                    if (vposTerminal != null && vposTerminal.Count > 0)
                    {
                        create = false;
                    }
                }

                if (create)
                {
                    var terminal = AddVposTerminal(requestParameter);
                    terminalObj.Add(mapper.Map<EntityTerminal>(terminal));
                    terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant { IsPrimary = true });
                    terminalObj.Last().TerminalActivationAudits
                        .Add(new TerminalActivationAudit
                        { AuditDate = DateTime.Now, IsActive = true });

                    // Each new VPOS terminal gets its own config, whose PaylinkEnabled copies the
                    // request's IsPayLink at save time.
                    terminalObj.Last().VposTerminalConfig = new VposTerminalConfig()
                    {
                        PaylinkEnabled = requestParameter.Merchant.IsPayLink
                    };
                    // Set only when a terminal is actually queued. An existing VPOS terminal
                    // leaves the returned value as passed in.
                    createVposUser = true;
                }
                serviceLogs.AppendLine(
                    $"--- End Add VposTerminal MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }

            return createVposUser;
        }
        /// <summary>
        /// Runs only for a new merchant that has IsUPG set and a UPGAccountId. The terminal goes
        /// into the digitalQRTerminal field and is also queued in terminalObj.
        /// </summary>
        private void UPGAccount(T requestParameter, Merchant existingMerchant)
        {
            if(requestParameter.Merchant.IsUPG&& requestParameter.Merchant.UPGAccountId.HasValue&&existingMerchant==null)
            {
                serviceLogs.AppendLine(
                    $"--- Start GetDigitalQR MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                digitalQRTerminal = GetDigitalQR(requestParameter, true, null);
                terminalObj.Add(mapper.Map<EntityTerminal>(digitalQRTerminal));
                // Only a terminal with NodeId zero gets the primary link and active audit. A
                // non-zero NodeId is queued without them.
                if (digitalQRTerminal.NodeId == 0)
                {
                    terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant { IsPrimary = true });
                    terminalObj.Last().TerminalActivationAudits
                        .Add(new TerminalActivationAudit
                        { AuditDate = DateTime.Now, IsActive = true });
                }
                serviceLogs.AppendLine(
                    $"--- End GetDigitalQR MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
            }
        }
        /// <summary>
        /// Acts only when IsTokenized is set, and TokenizationAccount must then be non-null because
        /// it is read directly. Creation happens only when OperatorId, SecretKey and ApiKey are all
        /// null or empty and TokenId has no value; any filled credential skips the whole step.
        /// </summary>
        private void MerchantTokenization(T requestParameter)
        {
            if (requestParameter.Merchant.IsTokenized)
            {
                if (IsNullOrEmpty(requestParameter.TokenizationAccount.OperatorId)
                    && IsNullOrEmpty(requestParameter.TokenizationAccount.SecretKey)
                    && IsNullOrEmpty(requestParameter.TokenizationAccount.ApiKey)
                    && !requestParameter.TokenizationAccount.TokenId.HasValue)
                {
                    Terminal actualTerminalDb = null;
                    // Uses the first terminal queued by earlier steps, mapped back to the DB type.
                    // Only when nothing is queued does it fall back to the merchant's stored
                    // default terminal. If neither exists, IsTokenizedTerminalError is thrown.
                    if (terminalObj.Any())
                        actualTerminalDb = mapper.Map<Terminal>(terminalObj.FirstOrDefault());
                    else
                        actualTerminalDb = TerminalDBHelper.GetOneDefaultTerminalByMerchantRefId(requestParameter.Merchant.MerchantRefId);
                    if (actualTerminalDb == null)
                    {
                        throw new SOLRANEXBusinessException(IsTokenizedTerminalError);
                    }
                    // MID and TID are sent as strings. The currency code is parsed with int.Parse,
                    // so a non-numeric SettCurrency throws a FormatException. The merchant secure
                    // key is decrypted with RC4DataEncryption before it is sent.
                    var tokenCreation = new CreateMerchantReq
                    {
                        MID = requestParameter.Merchant.MerchantId.ToString(),
                        TID = actualTerminalDb.TerminalId.ToString(),
                        Name = requestParameter.Merchant.MerchantName,
                        Active = true,
                        Currency = int.Parse(requestParameter.MerchantSettlementData.SettCurrency),
                        GtSecretKey = RC4DataEncryption.DecryptData(requestParameter.Merchant.MerchantSecureKey)
                    };
                    // Sends a Create request to the Braronia tokenization merchant controller in
                    // the request language and expects a CreateMerchantRes back.
                    var resultObj = BraroniaTokenizationCommunicator.Instance.SendRequest<CreateMerchantRes>(
                        tokenCreation,
                        BraroniaTokenizationCommunicatorControllers.MerchantController,
                        BraroniaTokenizationCommunicatorActions.Create,
                        RequestLanguage);
                    // On success the request's TokenizationAccount is replaced with the returned
                    // ApiKey, OperatorId, SecretKey and Id, keeping only the request's
                    // TokenizationType. A null or unsuccessful response throws
                    // TokenizationResponseError.
                    if (resultObj != null && resultObj.Success)
                    {
                        requestParameter.TokenizationAccount = new TokenizationAccount
                        {
                            ApiKey = resultObj.ApiKey,
                            OperatorId = resultObj.OperatorId,
                            TokenizationType = requestParameter.TokenizationAccount.TokenizationType,
                            SecretKey = resultObj.SecretKey,
                            TokenId = resultObj.Id
                        };
                    }
                    else
                        throw new SOLRANEXBusinessException(TokenizationResponseError);
                }
            }
        }

        /// <summary>
        /// Acts only when a stored merchant goes from PrivoraPay true to false. A new merchant, or
        /// one whose flag stays unchanged, leaves terminalObj untouched.
        /// </summary>
        private void UpdatePrivoraPayTerminalRelatedToMerchant(T requestParameter, Merchant existingMerchant)
        {
            // when privoraPay was checked on the merchant and is now unchecked, privoraPay is switched off on all its terminals.
            if (existingMerchant != null && existingMerchant.PrivoraPay &&
                requestParameter.Merchant.PrivoraPay == false)
            {
                //Fill all existing terminals and then update.
                serviceLogs.AppendLine(
                    $"--- Start GetAllTerminalsByMerchantRefId MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");
                //1) Get All Terminals
                var lstTerminals =
                    TerminalDBHelper.GetAllTerminalsByMerchantRefId(requestParameter.Merchant.MerchantRefId);
                serviceLogs.AppendLine(
                    $"--- End GetAllTerminalsByMerchantRefId MerchantId:{requestParameter.Merchant.MerchantId} - MerchantRefId: {requestParameter.Merchant.MerchantRefId} - Date {DateTime.Now}");

                //2) Add existing terminals to the editing list if they are not in it yet.
                if (lstTerminals.Count > 0)
                {
                    // A stored terminal is added only when no queued entity has the same NodeId,
                    // so a terminal queued by an earlier step keeps its queued instance and is not
                    // duplicated. The ForEach that follows then sets PrivoraPay to false on every
                    // queued terminal, including new terminals queued earlier in the save.
                    foreach (var item in lstTerminals)
                    {
                        if (!terminalObj.Exists(s => s.NodeId == item.NodeId))
                        {
                            terminalObj.Add(mapper.Map<EntityTerminal>(item));
                        }
                    }
                }
                //3) Set privoraPay to false in all terminals.
                terminalObj.ToList().ForEach(s => s.PrivoraPay = false);
            }
        }
    }
}
