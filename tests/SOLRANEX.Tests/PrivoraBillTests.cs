/*
 * Runs the merchant app's merchant, user, bank, lookup and registration services end to end. The
 * constructor starts an invoice host, an SMTP receiver that writes .eml files to a temp folder,
 * and an SMS service that appends messages to a temp outbox file. NewAppUser saves a merchant
 * through the portal, waits for the password mail and activates its web terminal. LogIn reads the
 * one-time code from the outbox or the mailbox and validates it to get a session, which As stamps
 * onto later requests. Tests then check service responses, the invoice host's orders and database
 * rows read directly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Common.DbPropertyLayer;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.PrivoraBillMessages;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Framework.Definitions;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.PrivoraBill;
using SOLRANEX.Services.Transform;
using Stubs.InvoiceCloud;
using Stubs.SmtpReceiver;
using Stubs.UpgSms;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;
using PortalSaveMerchantReq = Common.Message.MerchantMessages.SaveMerchantReq;

namespace SOLRANEX.Tests
{
    /// <summary>The merchant app through its five services, against the Invoice Cloud, SMS and mail stand-ins.</summary>
    public class PrivoraBillTests : IDisposable
    {
        /// <summary>
        /// Notification method values passed to NewAppUser: 1 sends the login code by SMS and 2 by
        /// e-mail.
        /// </summary>
        private const int BySms = 1, ByEmail = 2;
        private readonly MerchantService merchantService = new MerchantService();
        private readonly UserService userService = new UserService();
        private readonly InvoiceCloudHost invoiceCloud;
        private readonly SmtpServer mailServer;
        private readonly IDisposable smsService;
        /// <summary>
        /// GetTempFileName creates the file empty, so LastSmsTo can read it before any SMS arrives.
        /// Dispose deletes it.
        /// </summary>
        private readonly string outbox = Path.GetTempFileName();
        /// <summary>
        /// The folder the SMTP receiver is given. LastMailTo reads every .eml file in it.
        /// </summary>
        private readonly string mailFolder = Path.Combine(Path.GetTempPath(), Unique("mail"));

        public PrivoraBillTests()
        {
            TestServer.Start();
            invoiceCloud = InvoiceCloudHost.Start(InvoiceCloudHost.DefaultPrefix, ConfigurationManager.AppSettings["INVSecretKey"]);
            mailServer = SmtpReceiverStandIn.Start("127.0.0.1", 2525, mailFolder);
            smsService = UpgSmsStandIn.Start("http://127.0.0.1:8091/SMS.svc", outbox);
        }

        public void Dispose()
        {
            invoiceCloud.Dispose();
            mailServer.Dispose();
            smsService.Dispose();
            File.Delete(outbox);
        }

        /// <summary>A merchant saved through the portal, with its user, and the user's session once logged in.</summary>
        private class AppUser
        {
            /// <summary>
            /// Filled by NewAppUser. The web terminal's NodeId and TerminalId are what the order,
            /// details and dashboard calls use.
            /// </summary>
            public Merchant Merchant;
            public string UserName, Password, Email, Mobile;
            /// <summary>
            /// Set only by LogIn. As reads its profile and session id, so As throws a
            /// NullReferenceException for a user that has not logged in.
            /// </summary>
            public ValidateOtpRes Session;
            public Terminal WebTerminal;
        }

        /// <summary>The text of the last mail to an address, its quoted-printable soft breaks undone.</summary>
        private string LastMailTo(string email)
        {
            // Orders the mails by write time and takes the last one whose X-Envelope-To header
            // names the address. Last throws when no mail matches.
            string mail = Directory.GetFiles(mailFolder, "*.eml").OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText)
                .Last(m => m.Contains("X-Envelope-To: " + email));
            // Undoes quoted-printable encoding. First it drops each "=" that ends a line, which is
            // a soft break. Then it turns each =XX into the character with that hex code, so =3D
            // becomes "=".
            return Regex.Replace(mail.Replace("=\r\n", string.Empty), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }

        private string LastSmsTo(string mobile)
        {
            // Takes the last outbox line that mentions the number. Last throws when no SMS has
            // reached it.
            return File.ReadAllLines(outbox).Last(l => l.Contains(mobile));
        }

        /// <summary>
        /// A pay-link merchant saved through MerchantManagementService: its user (made by the save's background job)
        /// gets its password by e-mail and its login codes as <paramref name="notificationMethod"/> says; the
        /// merchant's web terminal is active for Meeza Digital payments (no job here activates terminals).
        /// </summary>
        private AppUser NewAppUser(int notificationMethod, bool aggregator = false)
        {
            var request = NewMerchant();
            // The e-mail address is built from the generated user name, so the password and code
            // mails can be told apart by address.
            var user = new AppUser { UserName = request.MerchantUserName, Email = request.MerchantUserName + "@merchant.test", Mobile = NewMobile() };
            request.Merchant.ContactPersonPhone = user.Mobile;
            request.Merchant.IsAggregator = aggregator;
            request.Merchant.IsInvoiceCloud = true;
            request.MerchantUserEmail = user.Email;
            request.MerchantNotificationMethod = notificationMethod;
            var saved = new MerchantManagementService().SaveMerchant(AsMerchantApprover(request));
            Assert.True(saved.Success == SuccessEnum.Success, string.Join(",", saved.Errors ?? new System.Collections.Generic.List<string>()));
            // A background job makes the user and sends the password, so this polls the mail
            // folder until a mail to the address appears.
            MerchantManagementTests.WaitFor(() => Directory.GetFiles(mailFolder, "*.eml").Any(f => File.ReadAllText(f).Contains("X-Envelope-To: " + user.Email)), "the merchant user's password");
            // The password is the non-space run after "password is " that is followed by a full
            // stop. "password is Ab12.cd." backtracks to give "Ab12.cd".
            user.Password = Regex.Match(LastMailTo(user.Email), @"password is (\S+)\.").Groups[1].Value;
            user.Merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(saved.MerchantRefId);
            // Single needs the merchant to have exactly one web terminal.
            user.WebTerminal = SOLRANEX.DBHelper.TerminalDBHelper.GetAllTerminalsByMerchantRefId(saved.MerchantRefId).Single(t => t.TerminalTypeId == (int)Common.Constants.TerminalTypes.Web);
            // Written straight to the table. Orders need IsTahweel set to 1, as
            // AnOrderIsRefusedWhenTheTerminalHasNoPaymentChannel shows by clearing it.
            Execute("UPDATE Terminals SET Status = 1, IsTahweel = 1 WHERE NodeId = @nodeId", new { nodeId = user.WebTerminal.NodeId });
            return user;
        }

        /// <summary>Logs the user in as the app does: password, then the code that reached its phone or mailbox.</summary>
        private AppUser LogIn(AppUser user, bool byEmail)
        {
            // The first step checks the password and sends the code. HaveOTP says that a code must
            // follow.
            var login = userService.UserLogin(new UserLoginReq { UserName = user.UserName, Password = user.Password, RequestIp = "127.0.0.1" });
            Assert.True(login.Success == SuccessEnum.Success, string.Join(",", login.Errors ?? new System.Collections.Generic.List<string>()));
            Assert.True(login.HaveOTP);
            // The code is the four digits after "code is ", inside a <b> tag in the HTML mail.
            // "code is <b>4821" gives 4821.
            string code = Regex.Match(byEmail ? LastMailTo(user.Email) : LastSmsTo(user.Mobile), @"code is (?:<b>)?(\d{4})").Groups[1].Value;
            // The second step repeats the credentials with the code. Its response holds the
            // session id and the profile that As reads.
            user.Session = userService.ValidateOtp(new ValidateOtpReq { UserName = user.UserName, Password = user.Password, HaveOTP = true, VerificationCode = code, RequestIp = "127.0.0.1" });
            Assert.True(user.Session.Success == SuccessEnum.Success, string.Join(",", user.Session.Errors ?? new System.Collections.Generic.List<string>()));
            return user;
        }

        /// <summary>
        /// Stamps the logged-in user's id and session id onto a request. After SignOut, the same
        /// stamp is answered with NotAuthorized.
        /// </summary>
        private static T As<T>(AppUser user, T request) where T : Framework.Definitions.PrivoraBill.PrivoraBillRequestBase
        {
            request.CurrentUserId = user.Session.Profile.UserId;
            request.SessionId = user.Session.SessionId;
            return request;
        }

        private static void AssertSuccess(Framework.Definitions.PrivoraBill.PrivoraBillResponseBase response)
        {
            // Shows the status and the errors on failure. Errors may be null, so an empty list
            // stands in for it.
            Assert.True(response.Success == SuccessEnum.Success, response.Success + ": " + string.Join(",", response.Errors ?? new System.Collections.Generic.List<string>()));
        }

        private SavePayLinkOrderRes NewOrder(AppUser user, decimal amount, string reference)
        {
            // Every order takes a single payment, with SMS notification to a fixed number. The
            // reference is both the biller reference and part of the payer name and description.
            return merchantService.SavePayLinkOrder(As(user, new SavePayLinkOrderReq
            {
                MerchantId = user.Merchant.MerchantId, NodeId = user.WebTerminal.NodeId, Amount = amount, Currency = 818,
                PayerName = "Payer " + reference, BillerRefNumber = reference, NotificationMethod = 1, NotificationValue = "01011112222",
                MaxNumberOfPayment = 1, Description = "Order " + reference
            }));
        }

        [Fact]
        public void AMerchantUserLogsInWithTheCodeSentBySmsAndSignsOut()
        {
            var user = LogIn(NewAppUser(BySms), false);

            // The session belongs to the merchant that NewAppUser saved.
            Assert.Equal(user.Merchant.MerchantRefId, user.Session.MerchantRefID);
            Assert.False(string.IsNullOrEmpty(user.Session.SessionId));
            AssertSuccess(merchantService.Fetch(As(user, new FetchMerchantReq { MerchantRefId = user.Merchant.MerchantRefId })));

            AssertSuccess(userService.SignOut(new SignOutReq { UserId = user.Session.Profile.UserId, UserName = user.UserName }));

            // The session id from before SignOut no longer authorizes a fetch.
            Assert.Equal(SuccessEnum.NotAuthorized, merchantService.Fetch(As(user, new FetchMerchantReq { MerchantRefId = user.Merchant.MerchantRefId })).Success);
        }

        [Fact]
        public void AUserWhoseNotificationMethodIsEmailGetsTheCodeByEmail()
        {
            var user = NewAppUser(ByEmail);
            // Counts the SMS lines for this number before login, so the final assertion proves
            // that login sent none.
            int smsBefore = File.ReadAllLines(outbox).Count(l => l.Contains(user.Mobile));

            LogIn(user, true);

            Assert.Equal(smsBefore, File.ReadAllLines(outbox).Count(l => l.Contains(user.Mobile)));
        }

        [Fact]
        public void AUserWhoseNotificationMethodIsTheDefaultGetsTheCodeByTheConfiguredSms()
        {
            // The default method still sends the code by SMS, which is why LogIn reads the outbox
            // here.
            var user = LogIn(NewAppUser((int)Common.Constants.UserNotificationType.Default), false);

            Assert.Equal(user.Merchant.MerchantRefId, user.Session.MerchantRefID);
        }

        [Fact]
        public void AWrongCodeIsRefused()
        {
            var user = NewAppUser(BySms);
            // The login response is ignored. The real code is read only so that a different one
            // can be sent.
            userService.UserLogin(new UserLoginReq { UserName = user.UserName, Password = user.Password, RequestIp = "127.0.0.1" });
            string code = Regex.Match(LastSmsTo(user.Mobile), @"code is (\d{4})").Groups[1].Value;

            // Sends "0000" unless that is the real code, in which case it sends "0001", so the
            // code is always wrong.
            var refused = userService.ValidateOtp(new ValidateOtpReq { UserName = user.UserName, Password = user.Password, HaveOTP = true, VerificationCode = code == "0000" ? "0001" : "0000" });

            // A wrong code gives a business error with the VerifyCode message and no session id.
            Assert.Equal(SuccessEnum.BusinessError, refused.Success);
            Assert.Null(refused.SessionId);
            Assert.Equal(Common.Constants.UserModuleConstants.VerifyCode, refused.Errors.Single());
        }

        [Fact]
        public void TheMerchantAppReadsItsBankLookupsMerchantAndTerminals()
        {
            var user = LogIn(NewAppUser(BySms), false);

            var bank = new BankService().Fetch(As(user, new FetchBankReq { BankId = 1, TransactionType = "Purchase" }));
            AssertSuccess(bank);
            Assert.Equal(1, bank.Bank.Id);
            var lookup = new LookupService().Fetch(As(user, new FetchLookupReq { Entity = LookupEntities.Merchants, BankId = 1 }));
            AssertSuccess(lookup);
            // The merchants lookup lists each merchant with its MerchantRefId as the value.
            Assert.Contains(lookup.Lookup, l => l.Value == user.Merchant.MerchantRefId.ToString());
            var merchant = merchantService.Fetch(As(user, new FetchMerchantReq { MerchantId = user.Merchant.MerchantId, AggregatorServices = true }));
            AssertSuccess(merchant);
            Assert.Equal(user.Merchant.MerchantName, merchant.Merchant.MerchantName);
            Assert.NotNull(merchant.MerchantSettlementAccount);
            var terminals = merchantService.FetchAssignedTerminals(As(user, new FetchAssignedMerchantTerminalReq { MerchantRefId = user.Merchant.MerchantRefId }));
            AssertSuccess(terminals);
            Assert.Contains(terminals.MerchantTerminals, t => t.NodeId == user.WebTerminal.NodeId);
        }

        [Fact]
        public void APayLinkOrderIsCreatedFoundRemindedAndCancelled()
        {
            var user = LogIn(NewAppUser(BySms), false);
            string reference = Unique("R");

            var created = NewOrder(user, 150.5m, reference);
            AssertSuccess(created);
            Assert.False(string.IsNullOrEmpty(created.OrderId));
            // The numeric id finds the order on the invoice host and is used to cancel it and
            // fetch its details.
            long orderId = long.Parse(created.OrderId);
            // The new merchant has only this order, so Single needs no filter on the reference.
            var found = merchantService.SearchPayLinkOrder(As(user, new SearchPayLinkOrderReq { MerchantId = user.Merchant.MerchantId, PageSize = 10, CurrentPage = 1 }));
            AssertSuccess(found);
            var order = found.PaymentOrderSearchList.Single();
            Assert.Equal(reference, order.BillerRefNumber);
            Assert.Equal(150.5m, order.Amount);

            AssertSuccess(merchantService.SendOrderReminder(As(user, new SendOrderReminderReq { MerchantId = user.Merchant.MerchantId, TerminalId = (long)user.WebTerminal.TerminalId, OrderKey = order.OrderKey })));
            // The reminder must reach the invoice host, which counts reminders for each order.
            Assert.Equal(1, invoiceCloud.Orders.Orders.Single(o => o.Id == orderId).Reminders);

            AssertSuccess(merchantService.CancelPaymentOrder(As(user, new CancelPaymentOrderReq { OrderId = orderId, OrderKey = order.OrderKey, Status = OrderPaymentStatus.Cancelled })));
            var details = merchantService.FetchOrderDetails(new FetchOrderDetailsRequest { Id = orderId, MerchantId = user.Merchant.MerchantId, TerminalId = (long)user.WebTerminal.TerminalId });
            AssertSuccess(details);
            Assert.Equal((int)OrderPaymentStatus.Cancelled, details.OrderStatus);
            // Once the order is cancelled, a reminder for it is refused as a business error.
            var reminder = merchantService.SendOrderReminder(As(user, new SendOrderReminderReq { MerchantId = user.Merchant.MerchantId, OrderKey = order.OrderKey }));
            Assert.Equal(SuccessEnum.BusinessError, reminder.Success);
            // A cancelled order is no longer listed among NotPaid orders.
            var cancelledOnly = merchantService.SearchPayLinkOrder(As(user, new SearchPayLinkOrderReq { MerchantId = user.Merchant.MerchantId, PaymentStatus = OrderPaymentStatus.NotPaid }));
            Assert.Empty(cancelledOnly.PaymentOrderSearchList);
        }

        [Fact]
        public void AnOrdersDetailsDocumentPaymentsAndTheDashboardComeFromTheOrdersMade()
        {
            var user = LogIn(NewAppUser(BySms), false);
            // Two orders: the one for 20 is then marked paid through the invoice host's
            // ConfirmPaymentOrder handler with reference PAY1, and the one for 30 stays unpaid.
            long paid = long.Parse(NewOrder(user, 20m, Unique("P")).OrderId);
            AssertSuccess(NewOrder(user, 30m, Unique("D")));
            invoiceCloud.Handle("ConfirmPaymentOrder", new JObject { ["OrderRefId"] = paid, ["PaymentRefNumber"] = "PAY1", ["BraroNiaTxnSource"] = "Braronia" });

            AssertSuccess(merchantService.SavePayLinkOrderDocument(As(user, new SavePayLinkOrderDocumentReq { OrderId = paid, DocumentFileName = "invoice.pdf", DocumentFilePath = "/docs/invoice.pdf", FileDescription = "Invoice" })));
            // GetOrderDetails looks the order up by the key the invoice host gave it, not by the
            // numeric id.
            string key = invoiceCloud.Orders.Orders.Single(o => o.Id == paid).OrderKey;
            var details = merchantService.GetOrderDetails(As(user, new GetOrderDetailsRequest { Id = key, MerchantId = user.Merchant.MerchantId, TerminalId = (long)user.WebTerminal.TerminalId }));
            AssertSuccess(details);
            Assert.Equal(20m, details.Amount);
            Assert.Equal("invoice.pdf", details.DocumentFileName);
            // The order URL is the invoice host's pay page on port 8094, with the order key as
            // POID.
            Assert.StartsWith("http://127.0.0.1:8094/invoicecloud/pay/?POID=" + key, details.OrderUrl);
            var payments = merchantService.OrderPaymentTransaction(As(user, new SearchPayLinkOrderPaymentReq { Id = (int)paid, MerchantId = user.Merchant.MerchantId }));
            AssertSuccess(payments);
            Assert.Equal("PAY1", payments.PaymentOrderTransactionSearchList.Single().NetworkReferenceNumber);
            var dashboard = merchantService.FetchMerchantDashboard(As(user, new FetchMerchantDashboardReq { MerchantId = user.Merchant.MerchantId, TerminalId = user.WebTerminal.TerminalId }));
            AssertSuccess(dashboard);
            // The dashboard figures come from the two orders: 2 in all, 1 paid for 20, and 30
            // unpaid.
            Assert.Equal(2, dashboard.TotalCountInvoices);
            Assert.Equal(1, dashboard.TotalCountPaid);
            Assert.Equal(20m, dashboard.TotalAmountPaid);
            Assert.Equal(30m, dashboard.TotalAmountNotPaid);
        }

        [Fact]
        public void AnOrderIsRefusedWhenTheTerminalHasNoPaymentChannel()
        {
            var user = LogIn(NewAppUser(BySms), false);
            // Clears the IsTahweel flag that NewAppUser set, which leaves the terminal without a
            // payment channel.
            Execute("UPDATE Terminals SET IsTahweel = 0 WHERE NodeId = @nodeId", new { nodeId = user.WebTerminal.NodeId });

            var refused = NewOrder(user, 10m, Unique("X"));

            Assert.Equal(SuccessEnum.BusinessError, refused.Success);
            Assert.Equal(Common.Constants.InvoiceCloudCommunicatorErrorsConstants.PaymentChannelsDisabled, refused.Errors.Single());
            // The order is refused without any order being made on the invoice host for this
            // merchant.
            Assert.Empty(invoiceCloud.Orders.Orders.Where(o => o.MerchantId == user.Merchant.MerchantId));
        }

        [Fact]
        public void AnAggregatorsSubMerchantAndAPublicSubMerchantRegistrationAreHeldForApprovalWithNewMerchantIdsAndTheirAggregators()
        {
            var aggregator = LogIn(NewAppUser(BySms, aggregator: true), false);
            var request = As(aggregator, new Common.Message.PrivoraBillMessages.SaveMerchantReq
            {
                MerchantId = (long)aggregator.Merchant.MerchantId, FullName = "Sub merchant user", MerchantName = Unique("Sub "), CategoryCodeId = 5411,
                StateId = 1, Address1 = "2 Nile Street", ContactPersonPhone = NewMobile(), BankAccName = "Sub account", UserName = Unique("sub"), Email = "sub@merchant.test"
            });

            var sub = merchantService.SaveMerchant(request);
            var registered = new MerchantRegisterService().RegisterMerchant(new RegisterMerchantReq
            {
                MakerUserName = "admin", FullName = "New merchant user", MerchantName = Unique("Public "), CategoryCodeId = 5411, StateId = 1,
                Address1 = "3 Nile Street", ContactPersonPhone = NewMobile(), BankAccName = "Public account", UserName = Unique("public"), Email = "public@merchant.test",
                IsSubMerchant = true
            });

            AssertSuccess(sub);
            Assert.True(registered.Success, registered.Message);
            // Finds the sub-merchant's held request by its unique merchant name inside the
            // serialized JSON and takes the newest match.
            var held = Scalar<string>("SELECT SerializedRequest FROM ApprovalPipelines WHERE SerializedRequest LIKE @name ORDER BY Id DESC LIMIT 1", new { name = "%" + request.MerchantName + "%" });
            // Held requests are stored as serialized portal SaveMerchantReq objects. Only their
            // Merchant part is compared.
            var heldSub = Newtonsoft.Json.JsonConvert.DeserializeObject<PortalSaveMerchantReq>(held).Merchant;
            var heldPublic = Newtonsoft.Json.JsonConvert.DeserializeObject<PortalSaveMerchantReq>(Scalar<string>("SELECT SerializedRequest FROM ApprovalPipelines WHERE Id = @id", new { id = registered.PipelineId })).Merchant;
            Assert.Equal(aggregator.Merchant.MerchantRefId, heldSub.AggregatorId);
            // the public registration's aggregator is the AlleRio merchant of the configuration
            Assert.Equal(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantId(decimal.Parse(ConfigurationManager.AppSettings["MerchantId"])).MerchantRefId, heldPublic.AggregatorId);
            // Each held request got its own new merchant id. No merchant with either id exists
            // yet, because both are still waiting for approval.
            Assert.NotEqual(heldSub.MerchantId, heldPublic.MerchantId);
            Assert.All(new[] { heldSub.MerchantId, heldPublic.MerchantId }, id => Assert.Null(SOLRANEX.DBHelper.MerchantDBHelper.GetMerchantByMerchantId(id)));
            Assert.Equal((int)Common.Constants.PipelineStatus.Waiting, Scalar<int>("SELECT Status FROM ApprovalPipelines WHERE Id = @id", new { id = registered.PipelineId }));
            // Both are held as merchant requests, which a checker with merchant rights approves.
            Assert.Equal(new[] { (int)Common.Constants.PipelineOperations.Merchant },
                Scalar<string>("SELECT GROUP_CONCAT(DISTINCT OperationType) FROM ApprovalPipelines WHERE Id = @id OR SerializedRequest LIKE @name", new { id = registered.PipelineId, name = "%" + request.MerchantName + "%" })
                    .Split(',').Select(int.Parse).ToArray());
        }

        [Fact]
        public void ContactUsMailGoesToTheMerchantAppsAddress()
        {
            var user = LogIn(NewAppUser(BySms), false);
            string body = Unique("Please call me ");

            // The mail goes to the merchant app's contact address, not to the user.
            AssertSuccess(merchantService.SendEmail(As(user, new SendEmailReq { EmailBody = body })));

            Assert.Contains(body, LastMailTo("contactus@solranex.local"));
        }

        [Fact]
        public void AMerchantSavesItsDocuments()
        {
            var user = LogIn(NewAppUser(BySms), false);

            // The document is saved under the merchant's ref id and comes back in Fetch's
            // MerchantDocuments.
            AssertSuccess(merchantService.SaveMerchantDocument(As(user, new SaveMerchantDocumentReq
            {
                MerchantId = user.Merchant.MerchantId,
                Documents = new System.Collections.Generic.List<MerchantDocuments> { new MerchantDocuments { MerchantRefID = user.Merchant.MerchantRefId, FileName = "licence.pdf", FilePath = "/docs/licence.pdf" } }
            })));

            var fetched = merchantService.Fetch(As(user, new FetchMerchantReq { MerchantRefId = user.Merchant.MerchantRefId }));
            Assert.Equal("licence.pdf", fetched.MerchantDocuments.Single().FileName);
        }
    }
}
