// Stands in for the PWMS wallet host: its actions ChangeSystemMode, SearchCommunicationLog and SearchExceptionLog,
// each answered from the request it gets; any other address is refused. Every request goes into the host's
// communication log, every refused one into its exception log as well.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Stubs.Pwms.Messages;

namespace Stubs.Pwms
{
    public class PwmsService
    {
        /// <summary>The host's actions, as the program's PWMSCommunicatorActions names them.</summary>
        private static readonly string[] Actions =
        {
            "AccountInq", "CashOutFees", "ChangeSystemMode", "ConfirmMerchantTransfer", "DepositEx", "ForceAdvice",
            "RegisterMerchant", "SearchCommunicationLog", "SearchExceptionLog", "StartMerchantTransfer",
            "UnregisterMobile", "UpdateMerchant",
        };

        private readonly SecureHashCheck secureHash;
        private readonly HostLog log = new HostLog();

        private readonly WalletActions walletActions;

        public PwmsService(string secretKey)
        {
            secureHash = new SecureHashCheck(secretKey);
            walletActions = new WalletActions(secureHash);
        }

        public SystemModes Modes { get; } = new SystemModes();

        /// <summary>The mobile wallets the host knows.</summary>
        public Wallets Wallets => walletActions.Wallets;

        /// <summary>The action's name as the host spells it, whatever the case it was addressed in.</summary>
        public static string ActionName(string segment)
        {
            return Actions.FirstOrDefault(a => string.Equals(a, segment, StringComparison.OrdinalIgnoreCase)) ?? segment;
        }

        public PwmsAnswer Handle(string method, string action, string body, bool arabic)
        {
            var record = log.Begin(action, body, DateTime.Now);
            PwmsResponseBase answer;
            int statusCode = 200;
            try
            {
                if (!string.Equals(method, "POST", StringComparison.OrdinalIgnoreCase))
                    throw PwmsRefusal.MethodNotAllowed(method);
                switch (action)
                {
                    case "ChangeSystemMode":
                        answer = ChangeSystemMode(Read<UpdateMaintenanceModeReq>(body), arabic);
                        break;
                    case "SearchCommunicationLog":
                        answer = SearchCommunicationLog(Read<CommunicationLogSearchExtReq>(body));
                        break;
                    case "SearchExceptionLog":
                        answer = SearchExceptionLog(Read<ExceptionLogExtReq>(body));
                        break;
                    case "DepositEx":
                        answer = walletActions.DepositEx(Read<DepositExReq>(body));
                        break;
                    case "ForceAdvice":
                        answer = walletActions.ForceAdvice(Read<ForceAdviceReq>(body));
                        break;
                    case "UnregisterMobile":
                        answer = walletActions.UnregisterMobile(Read<UnregisterMobileReq>(body));
                        break;
                    default:
                        throw PwmsRefusal.UnknownAction(action);
                }
            }
            catch (PwmsRefusal refusal)
            {
                log.Refused(record, refusal);
                statusCode = refusal.StatusCode;
                answer = new PwmsResponseBase
                {
                    Success = false,
                    Message = arabic ? refusal.ArabicMessage : refusal.Message,
                    ResCode = (int)refusal.Kind,
                };
            }

            var json = JsonConvert.SerializeObject(answer, Formatting.None);
            log.End(record, json);
            return new PwmsAnswer(statusCode, json);
        }

        /// <summary>Sets the bank's maintenance and/or settlement mode, those of the two that the request gives.</summary>
        private PwmsResponseBase ChangeSystemMode(UpdateMaintenanceModeReq request, bool arabic)
        {
            secureHash.Verify(request.SecureHash, new Dictionary<string, string>
            {
                { "IsMaintenanceMode", request.IsMaintenanceMode.GetValueOrDefault().ToString() },
                { "IsSettlementMode", request.IsSettlementMode.GetValueOrDefault().ToString() },
                { "ChannelId", request.ChannelId.ToString(CultureInfo.InvariantCulture) },
                { "DateTimeLocalRequest", request.DateTimeLocalRequest },
            });

            var modes = Modes.Set(request.BankId, request.IsMaintenanceMode, request.IsSettlementMode);
            return new PwmsResponseBase
            {
                Success = true,
                Message = arabic ? ModesInArabic(modes) : ModesInEnglish(modes),
            };
        }

        private CommunicationLogSearchExtRes SearchCommunicationLog(CommunicationLogSearchExtReq request)
        {
            VerifyChannel(request);
            var logs = log.SearchCommunications(request, out var totalCount);
            return new CommunicationLogSearchExtRes { Success = true, Logs = logs, TotalCount = totalCount };
        }

        private ExceptionLogExtRes SearchExceptionLog(ExceptionLogExtReq request)
        {
            VerifyChannel(request);
            var logs = log.SearchExceptions(request, out var totalCount);
            return new ExceptionLogExtRes { Success = true, Logs = logs, TotalCount = totalCount };
        }

        /// <summary>The searches' secure hash covers the channel alone.</summary>
        private void VerifyChannel(PwmsRequestBase request)
        {
            secureHash.Verify(request.SecureHash, new Dictionary<string, string>
            {
                { "ChannelId", request.ChannelId.ToString(CultureInfo.InvariantCulture) },
            });
        }

        private static T Read<T>(string body) where T : class
        {
            if (string.IsNullOrWhiteSpace(body))
                throw PwmsRefusal.InvalidRequest("no body.");
            try
            {
                return JsonConvert.DeserializeObject<T>(body) ?? throw PwmsRefusal.InvalidRequest("no body.");
            }
            catch (JsonException ex)
            {
                throw PwmsRefusal.InvalidRequest(ex.Message);
            }
        }

        private static string ModesInEnglish(BankModes modes)
        {
            return string.Format("{0}: maintenance mode {1}, settlement mode {2}.",
                modes.BankId.HasValue ? "Bank " + modes.BankId.Value.ToString(CultureInfo.InvariantCulture) : "System",
                modes.MaintenanceMode ? "on" : "off",
                modes.SettlementMode ? "on" : "off");
        }

        private static string ModesInArabic(BankModes modes)
        {
            return string.Format("{0}: وضع الصيانة {1}، وضع التسوية {2}.",
                modes.BankId.HasValue ? "البنك " + modes.BankId.Value.ToString(CultureInfo.InvariantCulture) : "النظام",
                modes.MaintenanceMode ? "مفعل" : "غير مفعل",
                modes.SettlementMode ? "مفعل" : "غير مفعل");
        }
    }
}
