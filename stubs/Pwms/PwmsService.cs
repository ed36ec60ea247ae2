// Stands in for the PWMS wallet host: its actions ChangeSystemMode, SearchCommunicationLog, SearchExceptionLog, and the
// merchant wallet actions RegisterMerchant, UpdateMerchant, UnRegisterMerchant, AccountInq and SendRequestToPay, the
// terminal's CashOutFees, StartMerchantTransfer and ConfirmMerchantTransfer (TransferActions),
// each answered from the request it gets and the wallets it was told of; any other address is refused. Every request goes into the host's
// communication log, every refused one into its exception log as well.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
            "UnregisterMobile", "UpdateMerchant", "SendRequestToPay", "UnRegisterMerchant",
        };

        private readonly SecureHashCheck secureHash;
        private readonly HostLog log = new HostLog();
        private readonly WalletRegistry wallets = new WalletRegistry();

        private readonly WalletActions walletActions;
        private readonly TransferActions transferActions;

        public PwmsService(string secretKey)
        {
            secureHash = new SecureHashCheck(secretKey);
            walletActions = new WalletActions(secureHash);
            transferActions = new TransferActions(secureHash, walletActions.Wallets, wallets);
        }

        public SystemModes Modes { get; } = new SystemModes();

        /// <summary>The mobile wallets the host knows.</summary>
        public Wallets Wallets => walletActions.Wallets;

        /// <summary>The merchant transfers started at the host.</summary>
        public TransferActions Transfers => transferActions;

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
                    case "RegisterMerchant":
                        answer = RegisterMerchant(Read<JObject>(body));
                        break;
                    case "UpdateMerchant":
                        answer = UpdateMerchant(Read<JObject>(body));
                        break;
                    case "UnRegisterMerchant":
                        answer = UnRegisterMerchant(Read<JObject>(body));
                        break;
                    case "AccountInq":
                        answer = AccountInq(Read<JObject>(body));
                        break;
                    case "SendRequestToPay":
                        answer = SendRequestToPay(Read<JObject>(body));
                        break;
                    case "CashOutFees":
                        answer = transferActions.CashOutFees(Read<CashOutFeesReq>(body));
                        break;
                    case "StartMerchantTransfer":
                        answer = transferActions.StartMerchantTransfer(Read<MerchantTransferReq>(body));
                        break;
                    case "ConfirmMerchantTransfer":
                        answer = transferActions.ConfirmMerchantTransfer(Read<MerchantTransferReq>(body));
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

        /// <summary>A merchant's wallet: refused where the merchant id or the mobile number already has one.</summary>
        private RegisterMerchantRes RegisterMerchant(JObject request)
        {
            Verify(request, "Mobile:MobileNumber", "MID:MID", "Name:Name", "IdNo:IdentificationNumber", "ChannelID:ChannelId");
            var wallet = wallets.Register(Required(request, "MID"), (string)request["MobileNumber"], (string)request["Name"],
                (long?)request["TerminalIDForWallet"] ?? 0, (bool?)request["Suspend"] ?? false);
            return new RegisterMerchantRes { Success = true, Message = "Registered", MerchantIdTahweel = wallet.MerchantIdTahweel };
        }

        private PwmsResponseBase UpdateMerchant(JObject request)
        {
            Verify(request, "MID:MID", "Name:Name", "ChannelID:ChannelId");
            wallets.Update(Required(request, "MID"), (string)request["NewMID"], (string)request["Name"],
                (long?)request["TerminalIDForWallet"] ?? 0, (bool?)request["Suspend"] ?? false);
            return new PwmsResponseBase { Success = true, Message = "Updated" };
        }

        private PwmsResponseBase UnRegisterMerchant(JObject request)
        {
            Verify(request, "MID:MID", "ChannelID:ChannelId");
            wallets.Unregister(Required(request, "MID"));
            return new PwmsResponseBase { Success = true, Message = "Unregistered" };
        }

        /// <summary>The wallet of a mobile number: Id 0 where the number has none.</summary>
        private AccountInqRes AccountInq(JObject request)
        {
            Verify(request, "MOBILENUMBER:MobileNumber", "CHANNELID:ChannelId");
            var wallet = wallets.FindByMobile(Required(request, "MobileNumber"));
            return wallet == null
                ? new AccountInqRes { Success = true, Message = "No wallet" }
                : new AccountInqRes { Success = true, Id = wallet.Id, Number = wallet.MerchantIdTahweel, Name = wallet.Name, IsActive = !wallet.Suspended };
        }

        /// <summary>A request to pay from a registered merchant to a wallet: refused for the merchant's own wallet.</summary>
        private SendRequestToPayRes SendRequestToPay(JObject request)
        {
            Verify(request, "MOBILENUMBER:To", "MID:MerchantId", "CHANNELID:ChannelId");
            string to = Required(request, "To");
            var merchant = wallets.Find(Required(request, "MerchantId"));
            if (merchant != null && merchant.MobileNumber == to)
                throw PwmsRefusal.InvalidRequest("the receiver is the merchant's own wallet.");
            var receiver = wallets.FindByMobile(to);
            return new SendRequestToPayRes
            {
                Success = true,
                Message = "Request to pay sent",
                TxnId = wallets.NextTransactionId(),
                ReceiverAccountNumber = receiver?.MerchantIdTahweel ?? "002" + to.TrimStart('0'),
                ReceiverName = receiver?.Name ?? "Wallet " + to,
                ReceiverScheme = "Meeza Digital"
            };
        }

        /// <summary>Checks the secure hash over the fields named hashName:requestField.</summary>
        private void Verify(JObject request, params string[] fields)
        {
            var values = new Dictionary<string, string>();
            foreach (var field in fields)
            {
                var parts = field.Split(':');
                var token = request[parts[1]];
                values[parts[0]] = token == null || token.Type == JTokenType.Null ? null
                    : token.Type == JTokenType.Boolean ? ((bool)token).ToString() : (string)token;
            }
            secureHash.Verify((string)request["SecureHash"], values);
        }

        private static string Required(JObject request, string field)
        {
            var value = (string)request[field];
            if (string.IsNullOrWhiteSpace(value))
                throw PwmsRefusal.InvalidRequest(field + " is required.");
            return value;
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
