using Common.Constants;
using Common.Message.SupportTicketMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.SupportTicketManagement
{

    public class SaveTicketMessage : SaveTicketMessage<SaveTicketMessageReq, SaveTicketMessageRes>
    {
    }
    public class SaveTicketMessage<T, R> : TransformOperationBase<T, R>
        where T : SaveTicketMessageReq, new()
        where R : SaveTicketMessageRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The message is stored and success is set before any notification work begins.
            responseParameter.MerchantRequestMessageId = MerchantRequestMessageDBHelper.SaveMerchantRequestMessage(requestParameter.MerchantRequestMessage);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;

            long? bankId = null;
            // The profile is loaded only when the message has a UserId. It is reused later to
            // build the user label passed with the notification.
            var profile = requestParameter.MerchantRequestMessage.UserId.HasValue ? UserProfileDBHelper.GetUserProfile(Convert.ToInt64(requestParameter.MerchantRequestMessage.UserId), false) : null;
            if (requestParameter.MerchantRequestMessage.UserId.HasValue)
            {

                bankId = profile.BankId;
            }
            // in case the bank user IT support covers more than one bank
            if (requestParameter.MerchantRequestMessage.bankId.HasValue)
            {
                // An explicit bankId on the message takes precedence over the profile's BankId.
                bankId = requestParameter.MerchantRequestMessage.bankId;

            }

            // With no bank id, the method ends after saving and no notification is sent.
            if (bankId.HasValue)
            {
                // send a notification to ops system and merchant system to update their notifications
                var merchantRequest =  MerchantRequestsDBHelper.GetMerchantRequest((long)requestParameter.MerchantRequestMessage.MerchantRequestId);
                if (merchantRequest != null)
                {
                    // A null IsHandled is treated as false.
                    var isHandled = merchantRequest.IsHandled.GetValueOrDefault();
                    var requestId = requestParameter.MerchantRequestMessage.MerchantRequestId.ToString();
                    // The "0" custom format writes the id as plain digits, with no group
                    // separators or decimals.
                    var merchantId = merchantRequest.MerchantId.ToString("0");
                    var merchantName = merchantRequest.MerchantName;
                    var requestMessage = requestParameter.MerchantRequestMessage.MessageDetails;
                    var requestType = merchantRequest.RequestTypeName;
                    var merchantRefId = merchantRequest.MerchantRefId;
                    var terminalNodeId = merchantRequest.TerminalNodeId;

                    // Request type names in English and Arabic; the match below compares them
                    // case-insensitively through ToLower.
                    List<String> lstTerminalRequestType = new List<string>();
                    lstTerminalRequestType.Add("Paper rolls request");
                    lstTerminalRequestType.Add("طلب لفات الورق");
                    lstTerminalRequestType.Add("Broken terminal");
                    lstTerminalRequestType.Add("ماكينة مكسورة");
                    lstTerminalRequestType.Add("Offline POS Temrinal");
                    lstTerminalRequestType.Add("ماكينة غير متصلة");
                    lstTerminalRequestType.Add("Terminal problem");
                    lstTerminalRequestType.Add("مشكلة فى الماكينة");
                    // The password-reset names are added to the list only when IsFromMerchantApp
                    // is false.
                    if (requestParameter.IsFromMerchantApp == false)
                    {
                        lstTerminalRequestType.Add("Forget Password");
                        lstTerminalRequestType.Add("نسيت كلمة المرور");
                    }

                    string terminalId = null;
                    if (!string.IsNullOrWhiteSpace(requestType) && lstTerminalRequestType.Any(s => s.ToString().ToLower() == requestType.ToLower()))
                    {
                        terminalId = merchantRequest.TerminalId.ToString();
                    }

                    if (string.IsNullOrWhiteSpace(terminalId))
                    {
                        terminalId = merchantRequest.TerminalId.ToString();
                    }

                    // Stays empty when no profile was loaded; otherwise it becomes
                    // "UserName-FullName".
                    var merchantUser = string.Empty;
                    if (profile != null)
                    {
                        merchantUser = string.Format("{0}-{1}", profile.UserName, profile.FullName);
                    }

                    // The cast to long cannot fail here, because the enclosing check ensured
                    // bankId has a value.
                    base.SendSupportTicketNotifications(isHandled, requestId, (long)bankId, merchantId, merchantName, requestMessage, requestType, terminalId, requestParameter.IsFromMerchantApp, merchantUser, merchantRefId, terminalNodeId);
                }

            }
        }
    };
}
