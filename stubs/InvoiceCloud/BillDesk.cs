// Stands in for the Invoice Cloud platform: the billers and bills it is told of (RegisterBiller and IssueInvoice, the
// platform's own portal side) and the bill payments merchants' terminals notify, and the invoice services answered from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using static Stubs.InvoiceCloud.Fields;

namespace Stubs.InvoiceCloud
{
    public class BillDesk
    {
        private static readonly string[] MethodNames = { null, "Card", "Cash", "Wallet", "Cheque" };

        private readonly List<Biller> billers = new List<Biller>();
        private readonly List<Invoice> invoices = new List<Invoice>();
        private readonly List<InvoicePayment> payments = new List<InvoicePayment>();
        private long lastInvoiceNo = 500000;

        public IReadOnlyList<Invoice> Invoices => invoices;

        public IReadOnlyList<InvoicePayment> Payments => payments;

        public JObject Handle(string service, JObject request)
        {
            lock (billers)
            {
                switch (service)
                {
                    case "RegisterBiller": return RegisterBiller(request);
                    case "IssueInvoice": return IssueInvoice(request);
                    case "BillerLookup": return BillerLookup(request);
                    case "FetchInvoice":
                    case "FetchInvoiceEx": return FetchInvoice(request);
                    case "NotifyInvoice": return NotifyInvoice(request);
                    case "ExGetPaidInvoice": return PaidInvoices(request);
                    case "GetLastInvoiceTransaction": return GetLastInvoiceTransaction(request);
                    case "SearchInvoiceTransactionsEx": return SearchInvoiceTransactions(request);
                    case "GetMerchantInvoiceBalance": return GetMerchantInvoiceBalance(request);
                    case "GetMerchantInvoiceBalanceEx": return GetMerchantInvoiceBalanceEx(request);
                    default: return null;
                }
            }
        }

        private static JObject Answer(string message, object fields = null)
        {
            var answer = fields == null ? new JObject() : JObject.FromObject(fields);
            answer["Success"] = true;
            answer["Message"] = message;
            return answer;
        }

        private Biller FindBiller(JObject request)
        {
            string merchantId = Text(request, "MerchantId");
            Biller biller = billers.FirstOrDefault(b => SameId(b.MerchantId, merchantId));
            if (biller == null)
                throw new Refusal("Merchant " + merchantId + " is no biller of the platform.");
            return biller;
        }

        /// <summary>A biller registers (again) with its services and payment methods.</summary>
        private JObject RegisterBiller(JObject request)
        {
            string merchantId = Text(request, "MerchantId");
            if (string.IsNullOrWhiteSpace(merchantId))
                throw new Refusal("The biller names no merchant.");
            billers.RemoveAll(b => SameId(b.MerchantId, merchantId));
            billers.Add(new Biller
            {
                MerchantId = merchantId,
                Name = Text(request, "Name"),
                FlowMask = Text(request, "FlowMask"),
                AccountFieldId = Whole(request, "AccountFieldId"),
                Version = Text(request, "Version") ?? "1",
                CreditLimit = Number(request, "CreditLimit"),
                Services = request["Services"] as JArray ?? new JArray(),
                Payments = request["Payments"] as JArray ?? new JArray()
            });
            return Answer("Biller registered");
        }

        /// <summary>A biller issues a bill to one of its accounts.</summary>
        private JObject IssueInvoice(JObject request)
        {
            Biller biller = FindBiller(request);
            long serviceId = Whole(request, "ServiceId");
            if (!biller.Services.Any(s => (long)s["Id"] == serviceId))
                throw new Refusal("The biller has no service " + serviceId + ".");
            if (Number(request, "Amount") <= 0 || string.IsNullOrWhiteSpace(Text(request, "AccountNumber")))
                throw new Refusal("A bill needs an account and an amount.");
            var invoice = new Invoice
            {
                InvoiceNo = (++lastInvoiceNo).ToString(CultureInfo.InvariantCulture),
                MerchantId = biller.MerchantId,
                ServiceId = serviceId,
                AccountNumber = Text(request, "AccountNumber"),
                AccountName = Text(request, "AccountName"),
                AccountEmail = Text(request, "AccountEmail"),
                AccountMobileNumber = Text(request, "AccountMobileNumber"),
                Amount = Number(request, "Amount"),
                Fees = Number(request, "Fees"),
                CurrencyCode = (int)Whole(request, "CurrencyCode"),
                Currency = Text(request, "Currency"),
                IssueDate = DateTime.Now,
                DueDate = Date(request, "DueDate") ?? DateTime.Today.AddDays(30),
                AllowPartialPayment = Flag(request, "AllowPartialPayment"),
                Title = Text(request, "Title") ?? "Bill"
            };
            invoices.Add(invoice);
            return Answer("Invoice issued", new { invoice.InvoiceNo });
        }

        private JObject BillerLookup(JObject request)
        {
            Biller biller = FindBiller(request);
            bool cashOut = Flag(request, "GetCashOutServices");
            return Answer("Biller found", new
            {
                biller.FlowMask,
                biller.AccountFieldId,
                biller.Version,
                Services = new JArray(biller.Services.Where(s => (s["CashOut"]?.Type == JTokenType.Boolean && (bool)s["CashOut"]) == cashOut)),
                Payments = biller.Payments,
                IsCashOutServices = cashOut
            });
        }

        /// <summary>The account a request names: the value of the biller's account field among its Fields.</summary>
        private static string AccountOf(Biller biller, JObject request)
        {
            var fields = request["Fields"] as JArray;
            JToken field = fields?.FirstOrDefault(f => (long)f["Id"] == biller.AccountFieldId) ?? fields?.FirstOrDefault();
            return field?["Value"]?.ToString();
        }

        /// <summary>FetchInvoice and FetchInvoiceEx: the unpaid bills of a service (the first, with GetFirstService) and
        /// account, or the one named by InvoiceNumber, newest first.</summary>
        private JObject FetchInvoice(JObject request)
        {
            Biller biller = FindBiller(request);
            long serviceId = Flag(request, "GetFirstService") && biller.Services.Count > 0 ? (long)biller.Services[0]["Id"] : Whole(request, "ServiceId");
            string account = AccountOf(biller, request);
            string number = Text(request, "InvoiceNumber");
            var found = invoices.Where(i => SameId(i.MerchantId, biller.MerchantId) && !i.IsPaid
                && (!string.IsNullOrEmpty(number) ? i.InvoiceNo == number
                    : (serviceId == 0 || i.ServiceId == serviceId) && (account == null || i.AccountNumber == account)))
                .OrderByDescending(i => i.IssueDate).ToList();
            Invoice first = found.FirstOrDefault();
            return Answer(found.Count == 0 ? "No unpaid invoice" : "Invoices found", new
            {
                Invoices = Page(found, request).Select(i => new
                {
                    i.InvoiceNo,
                    Amount = i.Remaining,
                    i.Currency,
                    CurrencyCode = (long)i.CurrencyCode,
                    i.DueDate,
                    IssueDate = (DateTime?)i.IssueDate,
                    i.AllowPartialPayment,
                    DisplayData = string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.00} due {2:yyyy/MM/dd}", i.Title, i.Remaining, i.DueDate),
                    i.Title,
                    IsPaid = false,
                    InvoiceAmount = i.Remaining,
                    InvoiceFees = i.Fees
                }).ToList(),
                AccountName = first?.AccountName,
                AccountEmail = first?.AccountEmail,
                AccountMobileNumber = first?.AccountMobileNumber,
                Reference1 = first?.AccountMobileNumber,
                Reference2 = first?.AccountNumber,
                TotalCount = found.Count,
                ServiceId = first?.ServiceId ?? serviceId
            });
        }

        /// <summary>A terminal notifies a bill's payment: by InvoiceNumber, else the account's oldest unpaid bill of the service.</summary>
        private JObject NotifyInvoice(JObject request)
        {
            Biller biller = FindBiller(request);
            string number = Text(request, "InvoiceNumber");
            string account = AccountOf(biller, request);
            long serviceId = Whole(request, "ServiceId");
            Invoice invoice = !string.IsNullOrEmpty(number)
                ? invoices.FirstOrDefault(i => SameId(i.MerchantId, biller.MerchantId) && i.InvoiceNo == number)
                : invoices.Where(i => SameId(i.MerchantId, biller.MerchantId) && !i.IsPaid && i.ServiceId == serviceId && i.AccountNumber == account)
                    .OrderBy(i => i.IssueDate).FirstOrDefault();
            if (invoice == null)
                throw new Refusal("Invoice not found.");
            if (invoice.IsPaid)
                throw new Refusal("Invoice " + invoice.InvoiceNo + " is already paid.");
            decimal amount = Number(request, "Amount");
            if (amount <= 0 || amount > invoice.Remaining || (amount < invoice.Remaining && !invoice.AllowPartialPayment))
                throw new Refusal(string.Format(CultureInfo.InvariantCulture, "Invoice {0} takes {1:0.00}.", invoice.InvoiceNo, invoice.Remaining));
            string transactionRef = Text(request, "TransactionRefNo");
            if (!string.IsNullOrEmpty(transactionRef) && payments.Any(p => p.TransactionRefNo == transactionRef))
                throw new Refusal("Transaction " + transactionRef + " was already notified.");
            invoice.PaidAmount += amount;
            var payment = new InvoicePayment
            {
                Id = payments.Count + 1,
                ReferenceNumber = "IC" + (payments.Count + 1).ToString("D8", CultureInfo.InvariantCulture),
                TransactionRefNo = transactionRef,
                MerchantId = biller.MerchantId,
                TerminalId = Text(request, "TerminalId"),
                InvoiceNo = invoice.InvoiceNo,
                ServiceId = invoice.ServiceId,
                AccountName = invoice.AccountName,
                AccountNumber = invoice.AccountNumber,
                Amount = amount,
                Fees = invoice.Fees,
                CurrencyCode = invoice.CurrencyCode,
                PaymentMethod = (int)Whole(request, "PaymentMethod"),
                PaidOn = DateTime.Now
            };
            payments.Add(payment);
            return Answer("Invoice paid", new
            {
                payment.ReferenceNumber,
                ExtraInformation = invoice.IsPaid ? "Paid in full" : string.Format(CultureInfo.InvariantCulture, "{0:0.00} remaining", invoice.Remaining),
                InvoiceNumber = invoice.InvoiceNo,
                SMSReceipt = payment.Receipt,
                DisplayData = payment.Receipt,
                InvoiceAmount = amount,
                InvoiceFees = invoice.Fees,
                InvoiceTotalAmount = amount + invoice.Fees
            });
        }

        /// <summary>The bill payments of a merchant, at the request's terminal unless IncludeAll, within DateFrom..DateTo.</summary>
        private List<InvoicePayment> PaymentsOf(JObject request, bool allTerminals)
        {
            string merchantId = Text(request, "MerchantId");
            string terminalId = Text(request, "TerminalId");
            DateTime? from = Date(request, "DateFrom"), to = DateTo(request, "DateTo");
            return payments.Where(p => SameId(p.MerchantId, merchantId)
                && (allTerminals || terminalId == null || terminalId == "0" || SameId(p.TerminalId, terminalId))
                && (!from.HasValue || p.PaidOn >= from) && (!to.HasValue || p.PaidOn <= to))
                .OrderByDescending(p => p.Id).ToList();
        }

        private JObject PaidInvoices(JObject request)
        {
            string name = Text(request, "AccountName"), number = Text(request, "AccountNumber");
            var found = PaymentsOf(request, false).Where(p => (string.IsNullOrEmpty(name) || (p.AccountName ?? string.Empty).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (string.IsNullOrEmpty(number) || p.AccountNumber == number)).ToList();
            return Answer("Payments found", new
            {
                InvoicePaymentsSearchList = Page(found, request).Select(p => new
                {
                    p.Id,
                    PaidDate = p.PaidOn,
                    p.Amount,
                    SystemReferenceNumber = p.ReferenceNumber,
                    NetworkReferenceNumber = p.TransactionRefNo,
                    p.PaymentMethod,
                    Currency = (long)p.CurrencyCode,
                    InvoiceNumber = long.TryParse(p.InvoiceNo, out long no) ? no : 0,
                    ExtraInformation = p.Receipt,
                    p.AccountName,
                    p.AccountNumber
                }).ToList(),
                TotalCount = found.Count
            });
        }

        private JObject GetLastInvoiceTransaction(JObject request)
        {
            InvoicePayment last = PaymentsOf(request, Flag(request, "IncludeAll")).FirstOrDefault();
            if (last == null)
                throw new Refusal("No invoice transaction.");
            return Answer("Last invoice transaction", new { DisplayData = last.Receipt });
        }

        private JObject SearchInvoiceTransactions(JObject request)
        {
            var found = PaymentsOf(request, Flag(request, "IncludeAll"));
            return Answer("Transactions found", new
            {
                TotalCount = found.Count,
                TransactionSearchList = Page(found, request).Select(p => new { Title = "Invoice " + p.InvoiceNo, DisplayData = new[] { new { Title = "Receipt", Information = p.Receipt } } }).ToList()
            });
        }

        /// <summary>What the merchant collected (its balance), its credit limit, and what its accounts still owe.</summary>
        private JObject GetMerchantInvoiceBalance(JObject request)
        {
            Biller biller = FindBiller(request);
            decimal collected = PaymentsOf(request, true).Sum(p => p.Amount);
            decimal due = invoices.Where(i => SameId(i.MerchantId, biller.MerchantId) && !i.IsPaid).Sum(i => i.Remaining);
            return Answer("Balance", new
            {
                DisplayData = string.Format(CultureInfo.InvariantCulture, "Balance {0:0.00}, credit limit {1:0.00}, due {2:0.00}", collected, biller.CreditLimit, due),
                AvailableBalance = collected,
                AvaliableCreditLimit = biller.CreditLimit,
                CreditDue = due
            });
        }

        /// <summary>What the merchant collected, in all and by payment method.</summary>
        private JObject GetMerchantInvoiceBalanceEx(JObject request)
        {
            FindBiller(request);
            var collected = PaymentsOf(request, true);
            return Answer("Balance", new
            {
                TotalAmount = collected.Sum(p => p.Amount),
                WalletDetails = collected.GroupBy(p => p.PaymentMethod).Select(g => new
                {
                    WalletType = g.Key > 0 && g.Key < MethodNames.Length ? MethodNames[g.Key] : g.Key.ToString(CultureInfo.InvariantCulture),
                    Amount = g.Sum(p => p.Amount)
                }).ToList()
            });
        }
    }
}
