/*
 * Holds the state that the pieces of the SaveMerchant partial class share, and the steps around a
 * merchant save that they call. FillPipelineData classifies the request as create, update or
 * delete for the approval pipeline. DeleteMerchant unregisters Tahweel where needed, then marks
 * the merchant and its live terminals deleted in one commit. Once a save has set the response's
 * MerchantRefId, HandlingRegisterUser_SuspedTahweel_mVisa and CreateVposTerminalUser create portal
 * users through RegisterMerchantUser, which tells each user by email or SMS. The static helpers
 * work only from their arguments and use none of the instance fields.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using AutoMapper;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.IntegrationMessages.PWMS;
using Common.Message.MerchantMessages;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.Security;
using SOLRANEX.UserManagement;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// The state the pieces of SaveMerchant share, the approval pipeline data of a merchant save, and the steps
    /// that no piece holds: deleting a merchant, its Apple Pay identifier, the Meeza Digital unregistration and the
    /// users of a new merchant and of its VPOS terminal.
    /// </summary>
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        private readonly StringBuilder serviceLogs = new StringBuilder();
        /// <summary>
        /// Maps DbPropertyLayer records onto EntityDBHelper entities before they are queued on the
        /// unit of work (CurrentUow).
        /// </summary>
        private readonly IMapper mapper = AutoMapperConfig.Mapper;
        private SOLRANEX.EntityDBHelper.Merchant merchantObj;
        private readonly List<SOLRANEX.EntityDBHelper.Terminal> terminalObj = new List<SOLRANEX.EntityDBHelper.Terminal>();
        private Common.DbPropertyLayer.Terminal digitalQRTerminal;
        private Common.DbPropertyLayer.Merchant currentmerchant;
        private Common.DbPropertyLayer.Merchant parentMerchant;

        /// <summary>The merchant as it is before the request changes it (FillCurrentDataForAudit).</summary>
        public Common.DbPropertyLayer.Merchant merchantForAudit;
        public List<string> MDRExceptionalListChannelTemplateForAudit;
        public List<string> MDRExceptionalListTerminalTypeTemplateForAudit;
        public List<string> MDRExceptionalListChannelForAudit;
        public List<string> MDRExceptionalListTerminalTypeForAudit;
        public List<string> MerchantDocumentsListForAudit;

        /// <summary>A merchant save is held for a checker unless its maker may approve merchant requests.</summary>
        public override void FillPipelineData(T requestParameter)
        {
            IsAllowPipeline = true;
            IsAllowAudit = true;
            PipelineOperation = PipelineOperations.Merchant;
            PermisionForApproved = PipelineOperations.Merchant;
            // Create whenever there is no merchant or its MerchantRefId is 0 or below, even if
            // IsDeleted is set; otherwise Delete or Update follows IsDeleted. For example,
            // MerchantRefId 57 with IsDeleted true gives Delete.
            PipelineAction = requestParameter.Merchant == null || requestParameter.Merchant.MerchantRefId <= 0 ? PipelineActions.Create
                : requestParameter.Merchant.IsDeleted ? PipelineActions.Delete : PipelineActions.Update;
            // Null when the request has no merchant; otherwise the ref id as text, such as "0" for
            // a new merchant sent with ref id 0.
            PipelineMagicField = requestParameter.Merchant?.MerchantRefId.ToString();
            BankIdForAudit = requestParameter.Merchant?.BankId;
        }

        /// <summary>
        /// Marks the merchant and its own terminals deleted, takes it off Meeza Digital, and drops it from the cache.
        /// </summary>
        private void DeleteMerchant(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // Without a stored merchant there is nothing to delete, so nothing is changed.
            if (existingMerchant == null)
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidMerchantId);

            // Unregistration runs first, so a refusal by the host throws before any terminal or
            // merchant row is touched; a wallet with no Tahweel merchant id is skipped.
            if (existingMerchant.WalletAccountId.HasValue && existingMerchant.IsTahweel)
            {
                var wallet = WalletAccountDBHelper.GetWalletAccountById(existingMerchant.WalletAccountId.Value);
                string message;
                if (wallet != null && !string.IsNullOrWhiteSpace(wallet.MerchantIdTahweel)
                    && !UnRegisterMerchantFromTahweel(requestParameter, existingMerchant.MerchantId, wallet, false, out message))
                    throw new SOLRANEXBusinessException(message);
            }

            // Only terminals not yet deleted are updated, each mapped to an entity and queued on
            // the unit of work.
            foreach (var terminal in TerminalDBHelper.GetAllTerminalsByMerchantRefId(existingMerchant.MerchantRefId).Where(t => !t.IsDeleted))
            {
                terminal.IsDeleted = true;
                CurrentUow.Terminal.Update(mapper.Map<SOLRANEX.EntityDBHelper.Terminal>(terminal));
            }
            existingMerchant.IsDeleted = true;
            existingMerchant.LastUpdateDate = DateTime.Now;
            CurrentUow.Merchant.Update(mapper.Map<SOLRANEX.EntityDBHelper.Merchant>(existingMerchant));
            // One commit writes the terminals and the merchant together; Wait blocks until it ends
            // and raises its failure as an exception.
            CurrentUow.Commit().Wait();

            // The request now points at the stored merchant, so UpdateCachedMerchant, which is
            // given the request, sees the merchant now marked deleted.
            requestParameter.Merchant = existingMerchant;
            responseParameter.MerchantRefId = existingMerchant.MerchantRefId;
            responseParameter.MerchantId = existingMerchant.MerchantRefId;
            UpdateCachedMerchant(requestParameter);
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>The merchant's Apple Pay identifier, made from its merchant id.</summary>
        private void RegisterForApplePay(T requestParameter)
        {
            // A null BankId gives 0 and the merchant id is floored: bank 12 and merchant id
            // 1000045.00 give "merchant.12.1000045". Merchant and ApplePayAccount must both be
            // set.
            requestParameter.ApplePayAccount.InternalMerchantIdentifier = string.Format("merchant.{0}.{1}",
                requestParameter.Merchant.BankId.GetValueOrDefault(), Math.Floor(requestParameter.Merchant.MerchantId));
        }

        /// <summary>Takes the merchant's wallet off Meeza Digital at the PWMS host; false with the host's message where it refuses.</summary>
        public static bool UnRegisterMerchantFromTahweel(T requestParameter, decimal merchantId, Common.DbPropertyLayer.WalletAccount walletAccount, bool isRollback, out string errorMessage)
        {
            errorMessage = string.Empty;
            // Reads requestParameter.Merchant, so it must be set; TID stays 0 when the merchant is
            // new (ref id 0 or below) or has no digital QR terminal.
            var digitalQr = requestParameter.Merchant.MerchantRefId > 0 ? TerminalDBHelper.GetMerchantDigitalQRTerminal(requestParameter.Merchant.MerchantRefId) : null;
            // MID is the floored merchant id, so 1000045.00 becomes "1000045"; the reason tells
            // the host whether this undoes a failed save.
            var request = new UnRegisterMerchantReq
            {
                ChannelId = Convert.ToInt32(ConfigurationManager.AppSettings["CubePwmsChannelId"]),
                MID = Math.Floor(merchantId).ToString(),
                TID = digitalQr == null ? 0 : Convert.ToInt64(digitalQr.TerminalId),
                Reason = isRollback ? "Merchant save failed" : "Merchant Meeza Digital disabled"
            };
            // The hash covers only MID and ChannelID, composed by ComposeData and keyed with the
            // CubePwmsSecretKey app setting.
            var secureHashParams = new Dictionary<string, string>
            {
                { SecureHashKeys.MID.ToString(), request.MID },
                { SecureHashKeys.ChannelID.ToString(), request.ChannelId.ToString() }
            };
            request.SecureHash = SecureHash.GenerateSecureHash(SecureHashGenerator.ComposeData(secureHashParams), ConfigurationManager.AppSettings["CubePwmsSecretKey"]);
            var response = PWMSCommunicator.Instance.SendRequest<UnRegisterMerchantRes>(request, PWMSCommunicatorActions.UnRegisterMerchant);
            // A null response and an unsuccessful one both count as failures; the host's message
            // is used when it has one, else a fixed text.
            if (response != null && response.Success)
                return true;
            errorMessage = string.IsNullOrWhiteSpace(response?.Message) ? "An error occurred while unregistering merchant Meeza Digital account" : response.Message;
            return false;
        }

        /// <summary>
        /// After the save: a new merchant gets its portal user (a password sent to it); an existing one has Meeza
        /// Digital and mVisa suspended or resumed on its digital QR terminal as the merchant now has them.
        /// </summary>
        public static void HandlingRegisterUser_SuspedTahweel_mVisa(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // A null existing merchant marks a create: a portal user is made only when a
            // MerchantUserName was sent, using the ref id the save put in the response.
            if (existingMerchant == null)
            {
                if (!string.IsNullOrWhiteSpace(requestParameter.MerchantUserName))
                    RegisterMerchantUser(requestParameter, requestParameter.MerchantUserName, requestParameter.MerchantUserFullName,
                        SystemUserType.Merchant, (int)responseParameter.MerchantRefId, null);
            }
            else
            {
                // For an update both flags are passed negated, so a service the merchant no longer
                // has (IsmVisa or IsTahweel false) is passed as true.
                TerminalDBHelper.SuspendServiceDigitalQRTerminalByMerchantRefId((int)responseParameter.MerchantRefId,
                    !requestParameter.Merchant.IsmVisa, !requestParameter.Merchant.IsTahweel);
            }
        }

        /// <summary>The user of the merchant's new VPOS terminal, named after the terminal id.</summary>
        public static void CreateVposTerminalUser(T requestParameter, int vposTerminalNodeId)
        {
            var terminal = TerminalDBHelper.GetTerminal(vposTerminalNodeId);
            // Nothing happens when no terminal has this node id. The user name is the terminal id
            // without decimals, so 12345678.0 gives "12345678", and the user is tied to both the
            // merchant and the terminal node.
            if (terminal != null)
                RegisterMerchantUser(requestParameter, terminal.TerminalId.ToString("0"), terminal.Name, SystemUserType.Terminal,
                    (int)requestParameter.Merchant.MerchantRefId, vposTerminalNodeId);
        }

        private static void RegisterMerchantUser(T requestParameter, string userName, string fullName, SystemUserType role, int merchantRefId, int? terminalNodeId)
        {
            // Twelve characters in all: "Mx@" followed by the first nine hexadecimal digits of a
            // new GUID.
            string password = "Mx@" + Guid.NewGuid().ToString("N").Substring(0, 9);
            var registered = new RegisterUser { IsBackgroundTask = true, AllowAnonymous = true }.ExecuteOperation(new RegisterUserReq
            {
                CurrentUserId = requestParameter.CurrentUserId,
                UserName = userName,
                Password = password,
                ConfirmPassword = password,
                UserRole = role.ToString(),
                FullName = fullName,
                Email = requestParameter.MerchantUserEmail,
                Phone = requestParameter.Merchant.ContactPersonPhone,
                BankId = requestParameter.Merchant.BankId,
                MerchantRefId = merchantRefId,
                TerminalNodeId = terminalNodeId,
                NotificationMethod = requestParameter.MerchantNotificationMethod
            });
            // A refused registration throws with its errors joined by commas, before any notice is
            // sent.
            if (registered.Success != SuccessEnum.Success)
                throw new SOLRANEXBusinessException(string.Join(",", registered.Errors ?? new List<string>()));

            string message = string.Format("Your SOLRANEX portal user name is {0} and your password is {1}.", userName, password);
            // Email comes first. SMS is used only when there is no email and there is a contact
            // phone, and it also gets a copy of the text with the password starred out. With
            // neither, the user is created but not told.
            if (!string.IsNullOrWhiteSpace(requestParameter.MerchantUserEmail))
                SendEmail(requestParameter.MerchantUserEmail, "SOLRANEX portal user", message, false, null, null, requestParameter.Merchant.BankId);
            else if (!string.IsNullOrWhiteSpace(requestParameter.Merchant.ContactPersonPhone))
                SendSms(requestParameter.Merchant.ContactPersonPhone, message, message.Replace(password, "******"), 0, requestParameter.Merchant.BankId, null);
        }
    }
}
