// Stands in for the Invoice Cloud platform: the pay-link orders it is told of (InitiateOrder) and their payments, and the
// order services answered from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using static Stubs.InvoiceCloud.Fields;

namespace Stubs.InvoiceCloud
{
    public class OrderDesk
    {
        private readonly List<Order> orders = new List<Order>();
        private readonly string payAddress;
        private long lastId = 1000;

        public OrderDesk(string payAddress)
        {
            this.payAddress = payAddress;
        }

        /// <summary>The orders, in the order they were made.</summary>
        public IReadOnlyList<Order> Orders => orders;

        public JObject Handle(string service, JObject request)
        {
            lock (orders)
            {
                switch (service)
                {
                    case "InitiateOrder": return InitiateOrder(request);
                    case "OrdersSearch": return OrdersSearch(request);
                    case "OrderPaymentsSearch": return OrderPaymentsSearch(request);
                    case "OrderDetailsInq": return OrderDetails(request, false);
                    case "OrderDetails": return OrderDetails(request, true);
                    case "SendOrderReminder": return SendOrderReminder(request);
                    case "CancelPaymentOrder": return ChangeStatus(request, true);
                    case "ChangePaymentOrderStatus": return ChangeStatus(request, false);
                    case "FetchMerchantDashboard": return FetchMerchantDashboard(request);
                    case "GetLastOrder": return GetLastOrder(request);
                    case "OrderStatusInquiry": return OrderStatusInquiry(request);
                    case "ConfirmPaymentOrder":
                    case "ConfirmOrderStatus": return ConfirmPayment(request);
                    case "RevertOrderStatus":
                    case "SendPaymentOrder": return RevertPayment(request);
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

        private JObject InitiateOrder(JObject request)
        {
            decimal amount = Number(request, "Amount");
            if (Number(request, "MerchantId") <= 0 || Whole(request, "TerminalId") <= 0)
                throw new Refusal("The order names no merchant or terminal.");
            if (amount <= 0)
                throw new Refusal("The order's amount must be more than zero.");
            var order = new Order
            {
                Id = ++lastId,
                OrderKey = Guid.NewGuid().ToString("N"),
                TerminalId = Whole(request, "TerminalId"),
                MerchantId = Number(request, "MerchantId"),
                MerchantName = Text(request, "MerchantName"),
                PayerName = Text(request, "PayerName"),
                BillerRefNumber = Text(request, "BillerRefNumber"),
                Amount = amount,
                Currency = (int)Whole(request, "Currency"),
                PaymentMethod = (int)Whole(request, "PaymentMethod"),
                NotificationMethod = (int)Whole(request, "NotificationMethod"),
                NotificationValue = Text(request, "NotificationValue"),
                CallBackURL = Text(request, "CallBackURL"),
                TerminalPublicKey = Text(request, "TerminalPublicKey"),
                MaxNumberOfPayment = Math.Max(1, (int)Whole(request, "MaxNumberOfPayment")),
                Status = Order.NotPaid,
                InsertionDate = DateTime.Now,
                ExpiryDateTime = Text(request, "ExpiryDateTime"),
                PreferredDate = Text(request, "PreferredDate"),
                PayerAddress = Text(request, "PayerAddress"),
                Notes = Text(request, "Notes"),
                Description = Text(request, "Description")
            };
            orders.Add(order);
            return Answer("Order created", new
            {
                OrderId = order.Id.ToString(CultureInfo.InvariantCulture),
                OrderURL = payAddress + order.OrderKey,
                OrderRefId = order.OrderKey,
                order.MaxNumberOfPayment
            });
        }

        /// <summary>The order a request names: by OrderRefId or OrderId (its id or its key), else by POID or OrderKey.</summary>
        private Order Find(JObject request)
        {
            long refId = Whole(request, "OrderRefId");
            string id = Text(request, "OrderId");
            string key = Text(request, "POID") ?? Text(request, "OrderKey");
            Order order;
            if (refId > 0)
                order = orders.FirstOrDefault(o => o.Id == refId);
            else if (!string.IsNullOrEmpty(id) && id != "0")
                order = orders.FirstOrDefault(o => o.Id.ToString(CultureInfo.InvariantCulture) == id || o.OrderKey == id);
            else
                order = string.IsNullOrEmpty(key) ? null : orders.FirstOrDefault(o => o.OrderKey == key);
            if (order == null || (!string.IsNullOrEmpty(key) && order.OrderKey != key))
                throw new Refusal("Order not found.");
            decimal merchantId = Number(request, "MerchantId");
            if (merchantId != 0 && merchantId != order.MerchantId)
                throw new Refusal("Order not found.");
            return order;
        }

        private static object SearchModel(Order o)
        {
            return new
            {
                Id = (int)o.Id,
                InsertionDateTime = o.InsertionDate,
                o.OrderKey,
                o.Amount,
                o.BillerRefNumber,
                o.PayerName,
                OrderStatus = o.StatusName,
                OrderStatusId = o.Status,
                PaymentMethod = o.PaymentMethod.ToString(CultureInfo.InvariantCulture),
                DateTimeFirstlyOpened = o.OpenedOn,
                TerminalId = (long?)o.TerminalId,
                NumberOfPayment = o.Payments.Count,
                o.MaxNumberOfPayment,
                FormatedAmount = o.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                Currency = o.Currency.ToString(CultureInfo.InvariantCulture),
                DecimalFraction = 2
            };
        }

        private JObject OrdersSearch(JObject request)
        {
            decimal merchantId = Number(request, "MerchantId");
            long terminalId = Whole(request, "TerminalId");
            DateTime? from = Date(request, "InsertionDateFrom"), to = DateTo(request, "InsertionDateTo");
            string status = Text(request, "PaymentStatus");
            string reference = Text(request, "MerchantReference");
            IEnumerable<Order> found = orders.Where(o => o.MerchantId == merchantId
                && (terminalId == 0 || o.TerminalId == terminalId)
                && (!from.HasValue || o.InsertionDate >= from) && (!to.HasValue || o.InsertionDate <= to)
                && (status == null || o.Status.ToString(CultureInfo.InvariantCulture) == status)
                && (string.IsNullOrEmpty(reference) || (o.BillerRefNumber ?? string.Empty).IndexOf(reference, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();

            Func<Order, object> key;
            switch (Text(request, "SortCol") ?? string.Empty)
            {
                case "Amount": key = o => o.Amount; break;
                case "PayerName": key = o => o.PayerName; break;
                case "BillerRefNumber": key = o => o.BillerRefNumber; break;
                case "OrderStatus": key = o => o.Status; break;
                case "InsertionDateTime": key = o => o.InsertionDate; break;
                default: key = o => o.Id; break;
            }
            var list = found.ToList();
            IEnumerable<Order> sorted = string.Equals(Text(request, "SortDir"), "asc", StringComparison.OrdinalIgnoreCase)
                ? list.OrderBy(key) : list.OrderByDescending(key);
            return Answer("Orders found", new
            {
                OrdersList = Page(sorted, request).Select(SearchModel).ToList(),
                TotalCount = list.Count,
                TotalPaidCount = list.Count(o => o.Status == Order.Paid),
                TotalPaidAmount = list.Where(o => o.Status == Order.Paid).Sum(o => o.Amount),
                TotalPartiallyPaidCount = list.Count(o => o.Status == Order.PartiallyPaid),
                TotalPartiallyPaidAmount = list.Where(o => o.Status == Order.PartiallyPaid).Sum(o => o.Amount),
                TotalDueCount = list.Count(o => o.Status == Order.NotPaid),
                TotalDueAmount = list.Where(o => o.Status == Order.NotPaid).Sum(o => o.Amount)
            });
        }

        private JObject OrderPaymentsSearch(JObject request)
        {
            request["OrderRefId"] = request["Id"];
            Order order = Find(request);
            return Answer("Payments found", new
            {
                Id = (int)order.Id,
                OrderPaymentsList = order.Payments.Select(p => new
                {
                    p.Amount,
                    PaidThrough = p.Source,
                    NetworkReferenceNumber = p.PaymentRefNumber,
                    p.PaymentMethod,
                    CurrencyId = (int?)order.Currency,
                    FormattedAmount = p.Amount.ToString("0.00", CultureInfo.InvariantCulture)
                }).ToList()
            });
        }

        /// <summary>OrderDetailsInq and OrderDetails (a payer's terminal opening the order, which the order records).</summary>
        private JObject OrderDetails(JObject request, bool openedByPayer)
        {
            Order order = Find(request);
            if (order.IsExpired && !Flag(request, "IncludeExpired"))
                throw new Refusal("The order has expired.");
            if (!Flag(request, "IgnoreVisitLog"))
                order.LastSeen = DateTime.Now;
            if (openedByPayer && !order.OpenedOn.HasValue)
                order.OpenedOn = DateTime.Now;
            return Answer("Order found", new
            {
                order.Id,
                TerminalId = order.TerminalId.ToString(CultureInfo.InvariantCulture),
                MerchantId = order.MerchantId.ToString("0", CultureInfo.InvariantCulture),
                order.MerchantName,
                order.PayerName,
                order.BillerRefNumber,
                order.Amount,
                order.Currency,
                order.PaymentMethod,
                order.NotificationMethod,
                order.NotificationValue,
                IsPaid = order.Status == Order.Paid,
                order.CallBackURL,
                order.TerminalPublicKey,
                OrderStatus = order.Status,
                order.OrderKey,
                order.MaxNumberOfPayment,
                NumberOfPayment = order.Payments.Count,
                order.PreferredDate,
                order.PayerAddress,
                OpenedOn = order.OpenedOn?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                InsertionDate = order.InsertionDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                order.ExpiryDateTime,
                CreationTime = order.InsertionDate.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                order.Notes,
                order.Description,
                LastSeen = order.LastSeen?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
            });
        }

        private JObject SendOrderReminder(JObject request)
        {
            Order order = Find(request);
            long terminalId = Whole(request, "TerminalId");
            if (terminalId != 0 && terminalId != order.TerminalId)
                throw new Refusal("Order not found.");
            if (order.Status == Order.Paid || order.Status == Order.Cancelled)
                throw new Refusal("The order is " + order.StatusName + "; no reminder is sent.");
            order.Reminders++;
            return Answer("Reminder " + order.Reminders + " sent to " + order.NotificationValue);
        }

        /// <summary>The order as GetLastOrderExRes reads it.</summary>
        private static JObject OrderAnswer(Order order, string message)
        {
            return Answer(message, new
            {
                order.TerminalId,
                order.MerchantId,
                order.BillerRefNumber,
                order.PayerName,
                order.Amount,
                order.Currency,
                TxnDateTime = order.InsertionDate.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture),
                order.PaymentMethod,
                OrderId = order.Id
            });
        }

        /// <summary>CancelPaymentOrder (to Cancelled) and ChangePaymentOrderStatus (to the status asked).</summary>
        private JObject ChangeStatus(JObject request, bool cancel)
        {
            Order order = Find(request);
            int status = cancel ? Order.Cancelled : (int)Whole(request, "Status");
            if (status < 0 || status >= Order.StatusNames.Length)
                throw new Refusal("Unknown order status " + status + ".");
            if (order.Status == Order.Paid || order.Status == Order.Cancelled)
                throw new Refusal("The order is " + order.StatusName + ".");
            order.Status = status;
            return OrderAnswer(order, "Order " + order.StatusName);
        }

        private JObject FetchMerchantDashboard(JObject request)
        {
            decimal merchantId = Number(request, "MerchantId");
            long terminalId = Whole(request, "TerminalId");
            var mine = orders.Where(o => o.MerchantId == merchantId && (terminalId == 0 || o.TerminalId == terminalId) && o.Status != Order.Cancelled).ToList();
            var unpaid = mine.Where(o => o.Status != Order.Paid).ToList();
            return Answer("Dashboard", new
            {
                TotalAmountPaid = mine.Sum(o => o.Payments.Sum(p => p.Amount)),
                TotalAmountNotPaid = unpaid.Sum(o => o.Amount * (o.MaxNumberOfPayment - o.Payments.Count)),
                TotalCountNotPaid = unpaid.Count,
                TotalCountPaid = mine.Count(o => o.Status == Order.Paid),
                TotalCountInvoices = mine.Count
            });
        }

        private JObject GetLastOrder(JObject request)
        {
            long terminalId = Whole(request, "TerminalId");
            Order order = orders.LastOrDefault(o => o.TerminalId == terminalId);
            if (order == null)
                throw new Refusal("The terminal has no order.");
            return OrderAnswer(order, "Last order");
        }

        private JObject OrderStatusInquiry(JObject request)
        {
            Order order = Find(request);
            OrderPayment last = order.Payments.LastOrDefault();
            return Answer("Order " + order.StatusName, new
            {
                IsPaid = order.Status == Order.Paid,
                OrderStatus = order.StatusName,
                OrderStatusCode = order.Status,
                TransactionRefNo = last?.PaymentRefNumber,
                BraroNiaTxnSource = last?.Source,
                order.OrderKey,
                OrderCurrency = order.Currency,
                MerchantReference = order.BillerRefNumber
            });
        }

        /// <summary>ConfirmPaymentOrder and ConfirmOrderStatus: one payment of the order's amount.</summary>
        private JObject ConfirmPayment(JObject request)
        {
            Order order = Find(request);
            string reference = Text(request, "PaymentRefNumber");
            if (order.Status == Order.Cancelled || order.Status == Order.Paid)
                throw new Refusal("The order is " + order.StatusName + ".");
            if (order.IsExpired)
                throw new Refusal("The order has expired.");
            if (string.IsNullOrEmpty(reference) || order.Payments.Any(p => p.PaymentRefNumber == reference))
                throw new Refusal("The payment reference is missing or already used.");
            order.Payments.Add(new OrderPayment
            {
                PaymentRefNumber = reference,
                Source = Text(request, "BraroNiaTxnSource"),
                ReceiptNo = Text(request, "ReceiptNo"),
                PaymentMethod = Text(request, "PaymentMethod") ?? Text(request, "BraroNiaTxnSource"),
                BraroNiaRefNo = request["BraroNiaRefNo"]?.Type == JTokenType.Integer ? (long?)Whole(request, "BraroNiaRefNo") : null,
                Amount = order.Amount,
                PaidOn = DateTime.Now
            });
            order.Status = order.Payments.Count >= order.MaxNumberOfPayment ? Order.Paid : Order.PartiallyPaid;
            return Answer("Payment " + reference + " confirmed; order " + order.StatusName);
        }

        /// <summary>RevertOrderStatus and SendPaymentOrder: the payment (by its reference, else the last) is undone.</summary>
        private JObject RevertPayment(JObject request)
        {
            Order order = Find(request);
            string reference = Text(request, "PaymentRefNumber");
            OrderPayment payment = order.Payments.LastOrDefault(p => string.IsNullOrEmpty(reference) || p.PaymentRefNumber == reference);
            if (payment == null)
                throw new Refusal("The order has no such payment.");
            order.Payments.Remove(payment);
            order.Status = order.Payments.Count == 0 ? Order.NotPaid : Order.PartiallyPaid;
            return Answer("Payment " + payment.PaymentRefNumber + " reverted; order " + order.StatusName);
        }
    }
}
