/*
 * Prepares terminals for SaveMerchant and exchanges registration and update requests with the PWMS
 * wallet service. AddWebTerminal and AddVposTerminal build unsaved web and VPOS terminal objects,
 * and GetDigitalQR finds or creates the merchant's QR terminal, first in the pending terminalObj
 * list and then in the database. RegisterMerchantForTahweel and RegisterTerminalForTahweel call
 * GetDigitalQR, build a signed register request and send it through PWMSCommunicator. On success
 * they add the QR terminal back to terminalObj, with a primary link and an activation audit when
 * the terminal is new. UpdateMerchantForTahweel sends a signed update for an existing
 * registration. These methods share terminalObj, mapper, the digitalQRTerminal and parentMerchant
 * fields, and the channel id and secret key used for signing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Common.Constants;
using Common.Exceptions;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.MerchantMessages;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using PWMSRegisterMerchantReq = Common.Message.IntegrationMessages.PWMS.RegisterMerchantReq;
using PWMSUpdateMerchantReq = Common.Message.IntegrationMessages.PWMS.UpdateMerchantReq;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : Framework.Core.TransformOperationBase<T, R> where T : SaveMerchantReq, new() where R : SaveMerchantRes, new()
    {
        /// <summary>
        /// Builds the merchant's default web terminal in memory only; nothing is saved here. The
        /// caller decides where the returned object goes.
        /// </summary>
        private Common.DbPropertyLayer.Terminal AddWebTerminal(T requestParameter)
        {
            // Each call draws a fresh id, so calling this twice gives two distinct web terminals.
            decimal terminalId = GetNewTerminalId();
            // The suggested name is always formatted with 1, so every web terminal built here gets
            // the same name.
            string terminalName = string.Format(MwServerConstants.SuggestedWebTerminal, 1);
            // IsCard is true when any one of the five card-acceptance flags on the merchant is
            // set, and false only when all five are off. Status starts at 0 and IsUpdated marks
            // the object for persistence.
            Common.DbPropertyLayer.Terminal webTerminal = new Common.DbPropertyLayer.Terminal()
            {
                TerminalId = terminalId,
                TerminalTypeId = Convert.ToInt32(Common.Constants.TerminalTypes.Web),
                BankId = Convert.ToInt64(requestParameter.Merchant.BankId),
                DeployDate = DateTime.Now,
                Status = 0,
                IsUpdated = true,
                Name = terminalName,
                IsCard = (requestParameter.Merchant.IsMeeza || requestParameter.Merchant.IsMIGS || requestParameter.Merchant.IsMPGS || requestParameter.Merchant.IsCyberSource || requestParameter.Merchant.IsNPG), //type 103
                IsDefaultTerminal = true,
                AcquirerTerminalId = requestParameter.WebAcquirerId
            };

            // The acquirer terminal id is copied from the request's WebAcquirerId unchanged,
            // including null or empty values.
            return webTerminal;
        }  
        
        /// <summary>
        /// Same construction as AddWebTerminal, but with the VPOS terminal type, VPOS name template
        /// and VposAcquirerId. The IsCard rule uses the same five flags.
        /// </summary>
        private Common.DbPropertyLayer.Terminal AddVposTerminal(T requestParameter)
        {
            // A new id is drawn on every call, independently of any web terminal built for the
            // same merchant.
            decimal terminalId = GetNewTerminalId();
            // Formatted with 1 like the web name, so repeated calls yield identical names.
            string terminalName = string.Format(MwServerConstants.SuggestedVPOSTerminal, 1);
            // DeployDate uses local server time via DateTime.Now.
            Common.DbPropertyLayer.Terminal vposTerminal = new Common.DbPropertyLayer.Terminal()
            {
                TerminalId = terminalId,
                TerminalTypeId = Convert.ToInt32(Common.Constants.TerminalTypes.VPOS),
                BankId = Convert.ToInt64(requestParameter.Merchant.BankId),
                DeployDate = DateTime.Now,
                Status = 0,
                IsUpdated = true,
                Name = terminalName,
                IsCard = (requestParameter.Merchant.IsMeeza || requestParameter.Merchant.IsMIGS || requestParameter.Merchant.IsMPGS || requestParameter.Merchant.IsCyberSource || requestParameter.Merchant.IsNPG),//type 105
                IsDefaultTerminal = true,
                AcquirerTerminalId = requestParameter.VposAcquirerId
            };

            // The object is returned unsaved; the caller is responsible for attaching it to a
            // merchant.
            return vposTerminal;
        }


        /// <summary>
        /// Returns the merchant's QR terminal, reusing an existing one where found, and applies the
        /// Tahweel and mVisa flags only when they are passed with a value. Lookup order is: pending
        /// terminalObj entries, then a database QR terminal with a channel, then one without a
        /// channel. Only when all three miss is a new terminal built.
        /// </summary>
        private Common.DbPropertyLayer.Terminal GetDigitalQR(T requestParameter, bool? isTahweel, bool? ismVisa)
        {
            Common.DbPropertyLayer.Terminal digitalQR = null;
            Common.DbPropertyLayer.Terminal foundTerminal = null;
            decimal terminalId;
            string terminalName;

            // terminalObj holds the entity terminals pending for this save. A QR entry found there
            // takes priority over anything in the database.
            if (terminalObj.Any())
            {
                SOLRANEX.EntityDBHelper.Terminal terminalDigitalQR = terminalObj.FirstOrDefault(s => s.TerminalTypeId == (int)Common.Constants.TerminalTypes.TerminalQR);
                if (terminalDigitalQR != null) //check if there is a qr terminal added
                {
                    foundTerminal = mapper.Map<Common.DbPropertyLayer.Terminal>(terminalDigitalQR);
                    // The pending entity is removed because callers that register successfully add
                    // a freshly mapped copy back. Leaving it in place would put two entries for
                    // the same terminal in the list.
                    terminalObj.Remove(terminalDigitalQR);
                }
            }
            // The database is only consulted when the pending list had no QR terminal.
            if (foundTerminal == null)
            {
                foundTerminal = TerminalDBHelper.GetMerchantDigitalQRTerminal(requestParameter.Merchant.MerchantRefId);
                if (foundTerminal != null) //check if there is a qr type 104 terminal in db
                {
                    digitalQR = foundTerminal;
                }
                else
                {
                    // Fallback lookup by MerchantRefId for a QR terminal that has no channel. It
                    // runs only when the first database query returns null.
                    foundTerminal = TerminalDBHelper.GetMerchantDigitalQRTerminalWithNoChannel(requestParameter.Merchant.MerchantRefId);
                    if (foundTerminal != null) //check if there is a qr_ click and sell type 104 terminal in db
                    {
                        digitalQR = foundTerminal;
                    }
                }
            }
            else
            {
                digitalQR = foundTerminal;
            }

            // A new id is drawn even when an existing terminal is reused. It is only used if the
            // new-terminal branch below runs.
            terminalId = GetNewTerminalId();
            terminalName = string.Empty;
            // A name is prepared only when there is no terminal or the found one has a blank name.
            // Because counter is local and starts at 0, ++counter always formats the template with
            // 1.
            if (digitalQR == null || (digitalQR != null && string.IsNullOrWhiteSpace(digitalQR.Name)))
            {
                long counter = 0;
                terminalName = string.Format(MwServerConstants.SuggestedDigitalQRName, ++counter);
            }

            // An existing terminal keeps its id, type and status. Only the flags, the IsUpdated
            // marker, a missing name and mVisaAccountId are overwritten.
            if (digitalQR != null)
            {
                // Passing null leaves the current IsTahweel value untouched; both register methods
                // pass true here.
                if (isTahweel.HasValue)
                {
                    digitalQR.IsTahweel = isTahweel.Value;
                }
                if (ismVisa.HasValue)
                {
                    digitalQR.IsMVisa = ismVisa.Value;
                }
                digitalQR.IsUpdated = true;
                if (string.IsNullOrWhiteSpace(digitalQR.Name)) digitalQR.Name = terminalName;
                // mVisaAccountId is overwritten from the request even when the request value is
                // null.
                digitalQR.mVisaAccountId = requestParameter.Merchant.mVisaAccountId;
            }
            else
            {
                // New QR terminals start with Status 0 and AllowRefund set. NodeId keeps its
                // default, which the register methods test against 0 to detect a new terminal.
                digitalQR = new Common.DbPropertyLayer.Terminal()
                {
                    TerminalId = terminalId,
                    TerminalTypeId = Convert.ToInt32(Common.Constants.TerminalTypes.TerminalQR),
                    BankId = Convert.ToInt64(requestParameter.Merchant.BankId),
                    DeployDate = DateTime.Now,
                    Status = 0,
                    IsUpdated = true,
                    Name = terminalName,
                    mVisaAccountId = requestParameter.Merchant.mVisaAccountId,
                    AllowRefund = true, //type 104
                };
                if (isTahweel.HasValue)
                {
                    digitalQR.IsTahweel = isTahweel.Value;
                }
                if (ismVisa.HasValue)
                {
                    digitalQR.IsMVisa = ismVisa.Value;
                }
                // Only the new-terminal branch sets IsDefaultTerminal here; the register methods
                // also set it on success for reused terminals.
                digitalQR.IsDefaultTerminal = true;
            }


            return digitalQR;
        }

        /// <summary>
        /// Registers the merchant's wallet with PWMS and returns false with a message on failure
        /// instead of throwing. On success it stores the returned MerchantIdTahweel on the
        /// request's wallet account and queues the QR terminal in terminalObj. It relies on
        /// responseParameter.MerchantId and requestParameter.Merchant.BankId being set beforehand;
        /// .Value on BankId throws if it is null.
        /// </summary>
        private bool RegisterMerchantForTahweel(T requestParameter, R responseParameter, out string registrationMessage)
        {
            // The wallet is registered suspended when the merchant's IsTahweel flag is off. The
            // same value is also stored on the QR terminal below.
            bool suspendTahweel = !requestParameter.Merchant.IsTahweel;
            long merchantId = responseParameter.MerchantId;
            bool registered = true;
            registrationMessage = string.Empty;
            Common.DbPropertyLayer.Merchant merchant = requestParameter.Merchant;
            long cubeBankId = merchant.BankId.Value;
            Common.DbPropertyLayer.TahweelScheme tahweelScheme = TahweelSchemeDBHelper.GetTahweelSchemeByBankId(cubeBankId);
            var categoryCodeId = Convert.ToString(requestParameter.Merchant.CategoryCodeId);
            var Lang = Convert.ToDecimal(requestParameter.Merchant.Lang);
            var Lat = Convert.ToDecimal(requestParameter.Merchant.Lat);
            string nationalId = requestParameter.MerchantWalletAccount.NationalId;
            string identificationNumber = requestParameter.MerchantWalletAccount.IdentificationNumber;
            int identificationType = requestParameter.MerchantWalletAccount.IdentificationType;
            int? issuancePlaceOfficeId = requestParameter.MerchantWalletAccount.IssuancePlaceOfficeId;

            string parentMerchantIdTahweel = string.Empty;
            // The merchant type starts as 4 for an aggregator and 1 otherwise. A parent or
            // aggregator found below can change it to 5 or 1.
            int merchantType = requestParameter.Merchant.IsAggregator ? 4 : 1; //3=Standalone,4=Aggregator,5=SubMerchant
            int parentMerchantType = 0;
            // MerchantParentId wins over AggregatorId when both are set. Only the parent case also
            // copies the parent's category, coordinates and identification data.
            if (requestParameter.Merchant.MerchantParentId.HasValue || requestParameter.Merchant.AggregatorId.HasValue)
            {
                // The result goes into the class-level parentMerchant field rather than a local,
                // so it stays set after this call.
                parentMerchant = MerchantDBHelper.GetMerchant((long)(requestParameter.Merchant.MerchantParentId.HasValue ? requestParameter.Merchant.MerchantParentId.GetValueOrDefault() : requestParameter.Merchant.AggregatorId.GetValueOrDefault()));
                // A parent that is missing or has no wallet account fails the call with the
                // message below. A parent whose wallet account row is not found skips the block
                // and continues with an empty parent id.
                if (parentMerchant != null && parentMerchant.WalletAccountId.HasValue)
                {
                    if (requestParameter.Merchant.MerchantParentId.HasValue)
                    {
                        categoryCodeId = Convert.ToString(parentMerchant.CategoryCodeId);
                        Lang = Convert.ToDecimal(parentMerchant.Lang);
                        Lat = Convert.ToDecimal(parentMerchant.Lat);
                    }
                    Common.DbPropertyLayer.WalletAccount parentWalletAccount = WalletAccountDBHelper.GetWalletAccountById(parentMerchant.WalletAccountId.GetValueOrDefault());
                    if (parentWalletAccount != null)
                    {
                        // A parent wallet without its own MerchantIdTahweel cannot act as parent
                        // in the registration, so the call stops before any request is sent.
                        if (string.IsNullOrWhiteSpace(parentWalletAccount.MerchantIdTahweel))
                        {
                            registrationMessage = "An error occurred while registering merchant Meeza Digital account";
                            return false;
                        }
                        parentMerchantIdTahweel = parentWalletAccount.MerchantIdTahweel;
                        parentMerchantType = parentMerchant.IsAggregator ? 4 : 1; //3=Standalone,4=Aggregator,5=SubMerchant
                        // Example: an aggregator child (AggregatorId set, no parent id, not itself
                        // an aggregator) gets merchantType 1, and parentMerchantType 4 if the
                        // aggregator has IsAggregator set. A sub-merchant with a parent id gets
                        // type 5.
                        merchantType = requestParameter.Merchant.MerchantParentId.HasValue ? 5 : 1; //3=Standalone,4=Aggregator,5=SubMerchant
                        if (requestParameter.Merchant.MerchantParentId.HasValue)
                        {
                            identificationType = parentWalletAccount.IdentificationType;
                            nationalId = parentWalletAccount.NationalId;
                            identificationNumber = parentWalletAccount.IdentificationNumber;
                            issuancePlaceOfficeId = parentWalletAccount.IssuancePlaceOfficeId;
                        }
                    }

                }
                else
                {
                    registrationMessage = "Parent Merchant should has Meeza Digital account";
                    return false;
                }
            }

            // Called before the request is built because the request needs the QR terminal's id.
            // The terminal is also stored in the shared digitalQRTerminal field, and its id is
            // reported in the response even if registration later fails.
            digitalQRTerminal = GetDigitalQR(requestParameter, true, null);
            responseParameter.WalletTerminalId = digitalQRTerminal.TerminalId;
            digitalQRTerminal.SuspendTahweel = suspendTahweel;
            // MID uses Math.Floor, which drops any fractional part of the decimal merchant id,
            // e.g. 1001.7 becomes "1001". ParentMerchantType falls back to merchantType when no
            // parent set it, so a standalone merchant sends 1 and 1.
            PWMSRegisterMerchantReq pwmsRegisterMerchant = new PWMSRegisterMerchantReq
            {
                ChannelId = CubePwmsChannelId,
                MID = Math.Floor(requestParameter.Merchant.MerchantId).ToString(),
                Name = requestParameter.Merchant.MerchantName,
                Address = requestParameter.Merchant.Address1,
                MerchantCategoryCode = categoryCodeId,
                CoordinatesLatitude = Lat,
                CoordinatesLongitude = Lang,
                TerminalIDForWallet = Convert.ToInt64(digitalQRTerminal.TerminalId), //digitalQR
                TahweelSchemeID = tahweelScheme.TahweelSchemeId,
                TahweelBankId = tahweelScheme.TahweelBankId,
                CubeBankId = cubeBankId,
                TahweelIsParentMerchant = requestParameter.MerchantWalletAccount.IsParent,
                TahweelParentMerchantIdTahweel = parentMerchantIdTahweel,
                IdentificationNumber = identificationNumber,
                NationalId = nationalId,
                Suspend = suspendTahweel,
                IdentificationType = identificationType,
                MobileNumber = requestParameter.MerchantWalletAccount.MobileNumber,
                IsMerchantActive = requestParameter.Merchant.IsTerminalsActive,
                TerminalStatus = digitalQRTerminal.Status,
                MerchantType = merchantType,
                ParentMerchantType = parentMerchantType == 0 ? merchantType : parentMerchantType,
                IssuancePlaceOfficeId = issuancePlaceOfficeId
            };
            // City is filled from the cached state list. A StateId with no matching cached state
            // leaves City unset without an error.
            if (requestParameter.Merchant.StateId.HasValue)
            {
                Common.DbPropertyLayer.State state = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == requestParameter.Merchant.StateId.GetValueOrDefault());
                if (state != null)
                {
                    pwmsRegisterMerchant.City = state.Name;
                }
            }
            // Only mobile, MID, name, id number and channel are signed. These fields must be final
            // before hashing; changing any of them after this point would make the signature
            // mismatch, while unsigned fields such as City can change freely.
            Dictionary<string, string> secureHashParams = new Dictionary<string, string>();
            secureHashParams.Add(SecureHashKeys.Mobile.ToString(), pwmsRegisterMerchant.MobileNumber);
            secureHashParams.Add(SecureHashKeys.MID.ToString(), pwmsRegisterMerchant.MID);
            secureHashParams.Add(SecureHashKeys.Name.ToString(), pwmsRegisterMerchant.Name);
            secureHashParams.Add(SecureHashKeys.IdNo.ToString(), pwmsRegisterMerchant.IdentificationNumber);
            secureHashParams.Add(SecureHashKeys.ChannelID.ToString(), pwmsRegisterMerchant.ChannelId.ToString());
            string dataToSign = SecureHashGenerator.ComposeData(secureHashParams);
            pwmsRegisterMerchant.SecureHash = SecureHash.GenerateSecureHash(dataToSign, CubePwmsSecretKey);
            RegisterMerchantRes registerMerchantRes = PWMSCommunicator.Instance.SendRequest<RegisterMerchantRes>(pwmsRegisterMerchant, PWMSCommunicatorActions.RegisterMerchant);
            // A null response and a Success of false are handled the same way. The service's own
            // message is kept when non-blank, otherwise the generic text below is used.
            if (registerMerchantRes == null || !registerMerchantRes.Success)
            {
                registered = false;
                if (registerMerchantRes != null && !string.IsNullOrWhiteSpace(registerMerchantRes.Message))
                {
                    registrationMessage = registerMerchantRes.Message;
                }
                if (string.IsNullOrWhiteSpace(registrationMessage))
                {
                    registrationMessage = "An error occurred while registering merchant Meeza Digital account";
                }
            }
            else
            {
                requestParameter.MerchantWalletAccount.MerchantIdTahweel = registerMerchantRes.MerchantIdTahweel;
                responseParameter.WalletRegistered = true;
                digitalQRTerminal.IsDefaultTerminal = true;
                //1. add digitalQR terminal to Terminal entity
                terminalObj.Add(mapper.Map<SOLRANEX.EntityDBHelper.Terminal>(digitalQRTerminal));
                // NodeId 0 marks a terminal created by GetDigitalQR rather than loaded. Only new
                // terminals get the primary TerminalMerchant link and an active audit row, and
                // these go on the entity added just above, reached through Last().
                if (digitalQRTerminal.NodeId == 0) //newly created digital QR
                {
                    //2. add default terminal_merchant where merchant has no other terminal assigned
                    terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant() { IsPrimary = true }); //add the digital


                    //3. add default terminal_activation_audit where merchant has no other terminal assigned
                    terminalObj.Last().TerminalActivationAudits.Add(new TerminalActivationAudit() { AuditDate = DateTime.Now, IsActive = true });
                }
            }

            return registered;

        }

        /// <summary>
        /// Registers a terminal-level wallet for a merchant under its aggregator, copying
        /// identification data and location from the aggregator. Unlike RegisterMerchantForTahweel
        /// it throws SOLRANEXBusinessException when the service rejects the request. It returns
        /// false with an empty message when the aggregator is not found.
        /// </summary>
        private bool RegisterTerminalForTahweel(T requestParameter, R responseParameter, out string registrationMessage)
        {
            bool registered = false;
            registrationMessage = string.Empty;
            long cubeBankId = requestParameter.Merchant.BankId.GetValueOrDefault();
            Common.DbPropertyLayer.TahweelScheme tahweelScheme = TahweelSchemeDBHelper.GetTahweelSchemeByBankId(cubeBankId);
            string mobileNumber = requestParameter.Merchant.ContactPersonPhone;
            if (!string.IsNullOrWhiteSpace(mobileNumber))
            {
                // Replace removes every "+2" occurrence, not just a leading one; e.g.
                // "+201001234567" becomes "01001234567".
                mobileNumber = mobileNumber.Replace("+2", string.Empty);
            }
            Common.DbPropertyLayer.WalletAccount walletAccount = new Common.DbPropertyLayer.WalletAccount
            {
                MobileNumber = mobileNumber
            };
            // Runs before the aggregator check, so the QR terminal is looked up, taken out of
            // terminalObj if pending, and reported in the response even when no aggregator is
            // found.
            digitalQRTerminal = GetDigitalQR(requestParameter, true, null);
            responseParameter.WalletTerminalId = digitalQRTerminal.TerminalId;
            // A missing AggregatorId becomes 0 through GetValueOrDefault, and that id is then
            // looked up like any other.
            Common.DbPropertyLayer.Merchant aggregatorMerchant = MerchantDBHelper.GetMerchant((long)requestParameter.Merchant.AggregatorId.GetValueOrDefault());
            if (aggregatorMerchant != null)
            {
                Common.DbPropertyLayer.WalletAccount parentWalletAccount = WalletAccountDBHelper.GetWalletAccountById(aggregatorMerchant.WalletAccountId.GetValueOrDefault());
                // When the aggregator has no wallet row, the identification fields stay at their
                // defaults and the request is still sent.
                if (parentWalletAccount != null)
                {
                    walletAccount.ParentMsisdn = parentWalletAccount.MerchantIdTahweel;
                    walletAccount.IdentificationNumber = parentWalletAccount.IdentificationNumber;
                    walletAccount.IdentificationType = parentWalletAccount.IdentificationType;
                    walletAccount.NationalId = parentWalletAccount.NationalId;
                    walletAccount.MerchantIdTahweel = parentWalletAccount.MerchantIdTahweel;
                    walletAccount.GovernorateId = parentWalletAccount.GovernorateId;
                    walletAccount.IssuancePlaceOfficeId = parentWalletAccount.IssuancePlaceOfficeId;
                }
                // MID here is the plain ToString of MerchantId, without the Math.Floor used by the
                // other two methods. The types are fixed as 1 for the merchant and 4 for the
                // parent.
                PWMSRegisterMerchantReq pwmsRegisterMerchant = new PWMSRegisterMerchantReq
                {
                    ChannelId = CubePwmsChannelId,
                    MID = requestParameter.Merchant.MerchantId.ToString(),
                    Name = requestParameter.Merchant.MerchantName,
                    Address = aggregatorMerchant.Address1,
                    MerchantCategoryCode = Convert.ToString(aggregatorMerchant.CategoryCodeId),
                    CoordinatesLatitude = Convert.ToDecimal(aggregatorMerchant.Lat),
                    CoordinatesLongitude = Convert.ToDecimal(aggregatorMerchant.Lang),
                    TerminalIDForWallet = Convert.ToInt64(digitalQRTerminal.TerminalId), //digitalQR
                    TahweelSchemeID = tahweelScheme.TahweelSchemeId,
                    TahweelBankId = tahweelScheme.TahweelBankId,
                    CubeBankId = cubeBankId,
                    TahweelIsParentMerchant = walletAccount.IsParent,
                    TahweelParentMerchantIdTahweel = walletAccount.MerchantIdTahweel,
                    IdentificationNumber = walletAccount.IdentificationNumber,
                    IssuancePlaceOfficeId = walletAccount.IssuancePlaceOfficeId,
                    NationalId = walletAccount.NationalId,
                    IdentificationType = walletAccount.IdentificationType,
                    MobileNumber = walletAccount.MobileNumber,
                    IsMerchantActive = aggregatorMerchant.IsTerminalsActive,
                    MerchantType = 1, //3=Standalone,4=Aggregator,5=SubMerchant
                    ParentMerchantType = 4, //3=Standalone,4=Aggregator,5=SubMerchant
                };
                if (aggregatorMerchant.StateId.HasValue)
                {
                    Common.DbPropertyLayer.State state = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == aggregatorMerchant.StateId.GetValueOrDefault());
                    if (state != null)
                    {
                        pwmsRegisterMerchant.City = state.Name;
                    }
                }
                // The same five signed fields as in RegisterMerchantForTahweel, so the service
                // checks both register calls the same way.
                Dictionary<string, string> secureHashParams = new Dictionary<string, string>();
                secureHashParams.Add(SecureHashKeys.Mobile.ToString(), pwmsRegisterMerchant.MobileNumber);
                secureHashParams.Add(SecureHashKeys.MID.ToString(), pwmsRegisterMerchant.MID);
                secureHashParams.Add(SecureHashKeys.Name.ToString(), pwmsRegisterMerchant.Name);
                secureHashParams.Add(SecureHashKeys.IdNo.ToString(), pwmsRegisterMerchant.IdentificationNumber);
                secureHashParams.Add(SecureHashKeys.ChannelID.ToString(), pwmsRegisterMerchant.ChannelId.ToString());
                string dataToSign = SecureHashGenerator.ComposeData(secureHashParams);
                pwmsRegisterMerchant.SecureHash = SecureHash.GenerateSecureHash(dataToSign, CubePwmsSecretKey);
                RegisterMerchantRes registerMerchantRes = PWMSCommunicator.Instance.SendRequest<RegisterMerchantRes>(pwmsRegisterMerchant, PWMSCommunicatorActions.RegisterMerchant);
                if (registerMerchantRes == null || !registerMerchantRes.Success)
                {
                    registered = false;
                    if (registerMerchantRes != null && !string.IsNullOrWhiteSpace(registerMerchantRes.Message))
                    {
                        registrationMessage = registerMerchantRes.Message;
                    }
                    if (string.IsNullOrWhiteSpace(registrationMessage))
                    {
                        registrationMessage = "An error occurred while registering Meeza Digital account";
                    }
                    // A rejection ends the save through an exception instead of returning false.
                    throw new SOLRANEXBusinessException(registrationMessage);
                }
                else
                {
                    walletAccount.MerchantIdTahweel = registerMerchantRes.MerchantIdTahweel;
                    responseParameter.WalletRegistered = true;
                    digitalQRTerminal.IsDefaultTerminal = true;
                    //1. add digitalQR terminal to Terminal entity
                    terminalObj.Add(mapper.Map<SOLRANEX.EntityDBHelper.Terminal>(digitalQRTerminal));
                    // Same rule as in RegisterMerchantForTahweel: only a new QR terminal gets its
                    // primary merchant link and activation audit.
                    if (digitalQRTerminal.NodeId == 0) //newly created digital QR
                    {
                        //2. add default terminal_merchant where merchant has no other terminal assigned
                        terminalObj.Last().TerminalMerchants.Add(new TerminalMerchant() { IsPrimary = true }); //add the digital


                        //3. add default terminal_activation_audit where merchant has no other terminal assigned
                        terminalObj.Last().TerminalActivationAudits.Add(new TerminalActivationAudit() { AuditDate = DateTime.Now, IsActive = true });
                    }
                    registered = true;
                }
            }

            return registered;
        }

        /// <summary>
        /// Merchant updated on PWMS
        /// </summary>
        /// <param name="isLocalUpdate">true: if updates locally only (meeza digital status is suspended or suspend merchant or merchant not having meeza digital)</param>
        private bool UpdateMerchantForTahweel(T requestParameter, decimal oldMerchantId, bool isLocalUpdate, Common.DbPropertyLayer.Terminal merchantDigitalQrTerminal, out string updateMerchantMessage)
        {
            // Sends a PWMS update keyed by the old merchant id, passing the new id as NewMID so a
            // renumbered merchant keeps its registration. It returns false with the service
            // message or a generic one on failure. The QR terminal passed in supplies the terminal
            // id, suspend flag and status.
            bool updated = true;
            updateMerchantMessage = string.Empty;
            Common.DbPropertyLayer.Merchant merchant = requestParameter.Merchant;
            var categoryCodeId = Convert.ToString(merchant.CategoryCodeId);
            var Lang = Convert.ToDecimal(merchant.Lang);
            var Lat = Convert.ToDecimal(merchant.Lat);
            // parentMsisdn defaults to the merchant's own MerchantIdTahweel and is replaced only
            // when a parent with a wallet account is found. AggregatorId is not considered here.
            string parentMsisdn = requestParameter.MerchantWalletAccount.MerchantIdTahweel;
            if (requestParameter.Merchant.MerchantParentId.HasValue)
            {
                // This local shadows the class-level parentMerchant field, so the field set during
                // registration is left unchanged.
                Common.DbPropertyLayer.Merchant parentMerchant = MerchantDBHelper.GetMerchant((long)requestParameter.Merchant.MerchantParentId.GetValueOrDefault());
                if (parentMerchant != null && parentMerchant.WalletAccountId.HasValue)
                {
                    categoryCodeId = Convert.ToString(parentMerchant.CategoryCodeId);
                    Lang = Convert.ToDecimal(parentMerchant.Lang);
                    Lat = Convert.ToDecimal(parentMerchant.Lat);
                    Common.DbPropertyLayer.WalletAccount parentWalletAccount = WalletAccountDBHelper.GetWalletAccountById(parentMerchant.WalletAccountId.GetValueOrDefault());
                    if (parentWalletAccount != null)
                    {
                        parentMsisdn = parentWalletAccount.MerchantIdTahweel;
                    }
                }
            }
            // Example: oldMerchantId 500 and a new MerchantId 501 send MID "500" and NewMID "501".
            // With equal ids both carry the same value.
            PWMSUpdateMerchantReq pwmsUpdateMerchant = new PWMSUpdateMerchantReq
            {
                ChannelId = CubePwmsChannelId,
                MID = Math.Floor(oldMerchantId).ToString(),
                NewMID = Math.Floor(merchant.MerchantId).ToString(),
                Name = merchant.MerchantName,
                Address = merchant.Address1,
                MerchantCategoryCode = categoryCodeId,
                CoordinatesLatitude = Lat,
                CoordinatesLongitude = Lang,
                TerminalIDForWallet = Convert.ToInt64(merchantDigitalQrTerminal.TerminalId),
                Suspend = merchantDigitalQrTerminal.SuspendTahweel,
                ParentMsisdn = parentMsisdn,
                IsMerchantActive = requestParameter.Merchant.IsTerminalsActive,
                IsLocalUpdate = isLocalUpdate,
                TerminalStatus = merchantDigitalQrTerminal.Status
            };
            // City is sent only when the state is found in the cache, as in the register methods.
            if (merchant.StateId.HasValue)
            {
                Common.DbPropertyLayer.State state = CacheManager.Instance.StateList.FirstOrDefault(s => s.Id == merchant.StateId.GetValueOrDefault());
                if (state != null)
                {
                    pwmsUpdateMerchant.City = state.Name;
                }
            }
            // The update signature covers only MID, name and channel. The other fields are sent
            // unsigned.
            Dictionary<string, string> secureHashParams = new Dictionary<string, string>();
            secureHashParams.Add(SecureHashKeys.MID.ToString(), pwmsUpdateMerchant.MID);
            secureHashParams.Add(SecureHashKeys.Name.ToString(), pwmsUpdateMerchant.Name);
            secureHashParams.Add(SecureHashKeys.ChannelID.ToString(), pwmsUpdateMerchant.ChannelId.ToString());
            string dataToSign = SecureHashGenerator.ComposeData(secureHashParams);
            pwmsUpdateMerchant.SecureHash = SecureHash.GenerateSecureHash(dataToSign, CubePwmsSecretKey);
            UpdateMerchantRes updateMerchantRes = PWMSCommunicator.Instance.SendRequest<UpdateMerchantRes>(pwmsUpdateMerchant, PWMSCommunicatorActions.UpdateMerchant);
            // Failure is reported through the return value and message only; no exception is
            // thrown here.
            if (updateMerchantRes == null || !updateMerchantRes.Success)
            {
                updated = false;
                if (updateMerchantRes != null && !string.IsNullOrWhiteSpace(updateMerchantRes.Message))
                {
                    updateMerchantMessage = updateMerchantRes.Message;
                }
                if (string.IsNullOrWhiteSpace(updateMerchantMessage))
                {
                    updateMerchantMessage = "An error occurred while updating merchant Meeza Digital account";
                }
            }

            return updated;
        }


    }
}
