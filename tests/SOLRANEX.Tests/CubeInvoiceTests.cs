using System;
using System.Collections.Generic;
using System.Linq;
using Common.Message.CubeMessages;
using Common.Message.CubeMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Newtonsoft.Json.Linq;
using SOLRANEX.Services.Cube;
using Stubs.InvoiceCloud;
using Xunit;
using static SOLRANEX.Tests.CubeTerminalTests;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>The invoice jobs of CubeService: bills and pay-link orders at the Invoice Cloud platform.</summary>
    public class CubeInvoiceTests : IDisposable
    {
        /// <summary>
        /// The id of the biller's single service; bills are issued and paid against it.
        /// </summary>
        private const long ServiceId = 11;
        private readonly CubeService service = new CubeService();
        private readonly InvoiceCloudHost platform;
        /// <summary>
        /// The merchant and terminal made for this test instance; MerchantId and TerminalId render
        /// their ids as text.
        /// </summary>
        private readonly (decimal MerchantId, int MerchantRefId, int NodeId, decimal TerminalId) biller;

        public CubeInvoiceTests()
        {
            TestServer.Start();
            platform = InvoiceCloudHost.Start();
            var request = NewMerchant();
            request.Merchant.IsInvoiceCloud = true;
            biller = NewMerchantWithPos(request);
            // Account field 1 of this biller is the field that FetchInvoice and Pay fill with the
            // account number. The credit limit of 900 is the one GetMerchantInvoiceBalance answers
            // later.
            Platform(platform.Bills, "RegisterBiller", new
            {
                MerchantId = MerchantId, Name = "Water Company", FlowMask = "1", AccountFieldId = 1, Version = "4", CreditLimit = 900m,
                Services = new[] { new { Id = ServiceId, Name = "Water bill", CashOut = false } }, Payments = new[] { new { Id = 2, Name = "Cash" } }
            });
        }

        public void Dispose()
        {
            platform.Dispose();
        }

        /// <summary>
        /// Format 0 prints the decimal id as whole digits with no fraction part.
        /// </summary>
        private string MerchantId => biller.MerchantId.ToString("0");

        private string TerminalId => biller.TerminalId.ToString("0");

        /// <summary>The platform's own side (its portal): billers, bills and orders a test is about.</summary>
        private static JObject Platform(dynamic desk, string service, object request)
        {
            // desk is dynamic, so Handle is bound at run time on whichever desk is passed, Bills
            // or Orders; the request object is turned into a JObject first.
            JObject answer = desk.Handle(service, JObject.FromObject(request));
            // A failed platform call fails the test with the platform's own message.
            Assert.True((bool)answer["Success"], (string)answer["Message"]);
            return answer;
        }

        private string NewBill(string account, decimal amount)
        {
            // The new bill is unpaid; tests match against the invoice number returned here.
            return (string)Platform(platform.Bills, "IssueInvoice", new
            {
                MerchantId = MerchantId, ServiceId, AccountNumber = account, AccountName = "Account " + account, Amount = amount,
                CurrencyCode = 818, Currency = "EGP", Title = "Water"
            })["InvoiceNo"];
        }

        private long NewOrder(decimal amount)
        {
            // OrderId comes back as text and is parsed to long because the order requests take it
            // as a number; Unique gives each order its own reference.
            return long.Parse((string)Platform(platform.Orders, "InitiateOrder", new
            {
                MerchantId = MerchantId, TerminalId = TerminalId, Amount = amount, Currency = 818, PayerName = "Payer", BillerRefNumber = Unique("ref")
            })["OrderId"]);
        }

        private NotifyInvoiceRes Pay(string account, decimal amount)
        {
            // AmountTrxn is the amount in minor units: 75m becomes 7500, which is the Amount the
            // Transactions row then holds. The account goes in as field 1 and the payment as cash.
            return service.NotifyInvoice(new NotifyInvoiceReq
            {
                CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), ServiceId = ServiceId,
                Fields = new List<FieldData> { new FieldData { Id = "1", Value = account } }, PaymentMethod = InvoicePaymentMethod.Cash,
                Amount = amount, AmountTrxn = (long)(amount * 100), Currency = "EGP", SystemTraceNr = "000101", RequestLanguage = "En"
            });
        }

        [Fact]
        public void FetchBillerServicesAnswersTheBillersServicesAtThePlatform()
        {
            var services = service.FetchBillerServices(new FetchBillerServicesReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp() });

            // The service answers what the biller's registration set: its single service and
            // version 4.
            Assert.Equal("Water bill", Assert.Single(services.Services).Name);
            Assert.Equal("4", services.Version);
        }

        [Fact]
        public void FetchInvoiceAnswersTheUnpaidBillsOfTheAccount()
        {
            NewBill("A100", 120.5m);

            var bills = service.FetchInvoice(new FetchInvoiceReq
            {
                CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), ServiceId = ServiceId,
                Fields = new List<FieldData> { new FieldData { Id = "1", Value = "A100" } }, RequestLanguage = "En"
            });

            var bill = Assert.Single(bills.Invoices);
            // 120.5 at the platform comes back as the text 12050, the amount times 100.
            Assert.Equal("12050", bill.AmountTrxn);
            Assert.Equal("Account A100", bills.AccountName);
        }

        [Fact]
        public void NotifyInvoicePaysTheBillAndStoresTheCashPayment()
        {
            string invoice = NewBill("A200", 75m);

            var paid = Pay("A200", 75m);
            // Once the bill is paid, paying the same account again finds no unpaid bill.
            var again = Pay("A200", 75m);

            Assert.StartsWith("IC", paid.ReferenceNumber);
            Assert.True(platform.Bills.Invoices.Single(i => i.InvoiceNo == invoice).IsPaid);
            // The query is scoped to this test's terminal node and the paid invoice; the amount is
            // stored in minor units.
            Assert.Equal(7500m, Scalar<decimal>("SELECT Amount FROM Transactions WHERE TerminalNodeId = @NodeId AND InvoiceNumber = @invoice", new { biller.NodeId, invoice }));
            Assert.EndsWith("Invoice not found.", again.MWMessage);
        }

        [Fact]
        public void InvoicePaymentsSearchFindsTheTerminalsPaymentsOfAnAccount()
        {
            NewBill("A300", 10m);
            Pay("A300", 10m);

            var found = service.InvoicePaymentsSearch(new InvoicePaymentsSearchReq
            {
                CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), AccountNumber = "A300", DisplayLength = 10
            });

            // Only the single payment of A300 by this terminal is found.
            Assert.Equal("A300", Assert.Single(found.Transactions).AccountNumber);
        }

        [Fact]
        public void GetLastInvoiceTransactionAnswersTheReceiptOfTheLastPayment()
        {
            NewBill("A400", 20m);
            var paid = Pay("A400", 20m);

            var last = service.GetLastInvoiceTransaction(new GetLastInvoiceTransactionReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp() });

            // The receipt text of the last transaction includes the payment's reference number.
            Assert.Contains(paid.ReferenceNumber, last.DisplayData);
        }

        [Fact]
        public void SearchInvoiceTransactionsListsThePaymentsOfTheMerchant()
        {
            NewBill("A500", 30m);
            Pay("A500", 30m);

            var found = service.SearchInvoiceTransactions(new SearchInvoiceTransactionsReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), DisplayLength = 10 });

            // TotalCount is text; the merchant is new to this test, so its one payment is the only
            // one.
            Assert.Equal("1", found.TotalCount);
            Assert.StartsWith("Invoice ", Assert.Single(found.TransactionSearchList).Title);
            // A DisplayLength of -1 lists without paging and still counts the same single payment.
            var unpaged = service.SearchInvoiceTransactions(new SearchInvoiceTransactionsReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), DisplayLength = -1 });
            Assert.Equal("1", unpaged.TotalCount);
        }

        [Fact]
        public void GetMerchantInvoiceBalanceAnswersWhatTheMerchantCollectedAndWhatIsStillDue()
        {
            NewBill("A600", 40m);
            NewBill("A601", 15m);
            Pay("A600", 40m);

            var balance = service.GetMerchantInvoiceBalance(new GetMerchantInvoiceBalanceReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp() });

            // Of the two bills, A600 (40) was paid and A601 (15) left open. The collected 40 is
            // the available balance, the open 15 is the credit due, and the limit is the 900 set
            // at registration.
            Assert.Equal(40m, balance.AvailableBalance);
            Assert.Equal(900m, balance.AvaliableCreditLimit);
            Assert.Equal(15m, balance.CreditDue);
        }

        [Fact]
        public void GetLastInvoiceAnswersTheNewestUnpaidBill()
        {
            NewBill("A700", 50m);
            string newest = NewBill("A700", 60m);

            var last = service.GetLastInvoice(new GetLastInvoiceReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp() });

            // Both bills belong to A700; the later one, for 60, is the one answered.
            Assert.Equal(newest, last.InvoiceNo);
        }

        [Fact]
        public void GetLastOrderAnswersTheTerminalsLastOrder()
        {
            NewOrder(10m);
            long last = NewOrder(12m);

            // GetLastOrder takes TerminalId and TxnDateTime rather than the card-acceptor fields.
            var order = service.GetLastOrder(new GetLastOrderReq { TerminalId = TerminalId, TxnDateTime = Stamp() });

            Assert.Equal(last.ToString(), order.OrderId);
            // The 12m order is answered as 1200.
            Assert.Equal("1200", order.Amount);
        }

        [Fact]
        public void CancelPaymentOrderCancelsAnOrderAndChangePaymentOrderStatusChangesAnother()
        {
            long cancelled = NewOrder(10m), changed = NewOrder(11m);

            // The cancel and the status change go to two different orders; the second cancel of
            // the first order is refused.
            var cancel = service.CancelPaymentOrder(new CancelPaymentOrderReq { OrderId = cancelled, TxnDateTime = Stamp() });
            var change = service.ChangePaymentOrderStatus(new CancelPaymentOrderReq { OrderId = changed, Status = OrderPaymentStatus.PayOnDelivery, TxnDateTime = Stamp() });
            var cancelAgain = service.CancelPaymentOrder(new CancelPaymentOrderReq { OrderId = cancelled, TxnDateTime = Stamp() });

            Assert.True(cancel.Success);
            Assert.True(change.Success);
            Assert.False(cancelAgain.Success);
            // The status is read straight from the platform's Orders desk, to check that the
            // change took effect there.
            Assert.Equal("PayOnDelivery", platform.Orders.Handle("OrderStatusInquiry", new JObject { ["OrderId"] = changed })["OrderStatus"]);
        }

        [Fact]
        public void GetOrderAnswersAnOrderThatCanStillBePaidAndRefusesAPaidOne()
        {
            long order = NewOrder(25m);

            var details = service.GetOrder(new GetOrderDetailsReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = order });
            // Pays the whole 25m order, 2500 in minor units, between the two GetOrder calls.
            service.NotifyOrderPayment(new NotifyOrderPaymentReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = order, PaymentMethod = InvoicePaymentMethod.Braronia, AmountTrxn = 2500 });
            var paid = service.GetOrder(new GetOrderDetailsReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = order });

            Assert.Equal(order.ToString(), details.OrderId);
            // A payable order has no action code; once it is paid, the service sets one.
            Assert.Null(details.MWActionCode);
            Assert.NotNull(paid.MWActionCode);
        }

        [Fact]
        public void NotifyOrderPaymentConfirmsTheOrdersPaymentAndStoresIt()
        {
            long order = NewOrder(33m);

            var paid = service.NotifyOrderPayment(new NotifyOrderPaymentReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = order, PaymentMethod = InvoicePaymentMethod.Braronia, AmountTrxn = 3300 });

            Assert.True(paid.ReferenceNumber != null, paid.MWMessage);
            // The OrderId column is matched as text, so the order number is passed as a string.
            Assert.Equal(3300m, Scalar<decimal>("SELECT Amount FROM Transactions WHERE TerminalNodeId = @NodeId AND OrderId = @order", new { biller.NodeId, order = order.ToString() }));
            // A second order, for 12m, is paid with the Prepaid method.
            var prepaid = service.NotifyOrderPayment(new NotifyOrderPaymentReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = NewOrder(12m), PaymentMethod = InvoicePaymentMethod.Prepaid, AmountTrxn = 1200 });
            Assert.True(prepaid.ReferenceNumber != null, prepaid.MWMessage);
        }

        [Fact]
        public void OrderStatusInqAnswersTheStatusOfAnOrder()
        {
            long order = NewOrder(5m);
            // The order is cancelled first, so the inquiry that follows answers Cancelled.
            service.CancelPaymentOrder(new CancelPaymentOrderReq { OrderId = order, TxnDateTime = Stamp() });

            var status = service.OrderStatusInq(new OrderStatusInqReq { CardAcceptorIDcode = MerchantId, CardAcceptorTerminalID = TerminalId, DateTimeLocalTrxn = Stamp(), OrderId = order.ToString() });

            Assert.Equal("Cancelled", status.OrderStatus);
            // The status code is the enum's number, written as text.
            Assert.Equal(((int)OrderPaymentStatus.Cancelled).ToString(), status.OrderStatusCode);
        }
    }
}
