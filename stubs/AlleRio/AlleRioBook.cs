// Stands in for the AlleRio API: the orders that merchants asked their customers to pay (request-to-pay) and the card
// transactions it was notified of (notification), kept in memory; the inquiries answer from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.AlleRio
{
    public class AlleRioBook
    {
        private readonly List<JObject> orders = new List<JObject>();
        private readonly List<JObject> transactions = new List<JObject>();

        /// <summary>The answer (HTTP status and JSON) of an action to a request.</summary>
        public (int Status, JObject Body) Handle(string action, JObject request)
        {
            lock (orders)
            {
                switch (action)
                {
                    case "request-to-pay":
                        return RequestToPay(request);
                    case "notification":
                        return Notification(request);
                    case "order-inquiry":
                        return Found(orders.LastOrDefault(o => Is(o, "id", request, "order_id") || Is(o, "merchant_order_id", request, "order_id")), "order");
                    case "latest-order-inquiry":
                        return Found(orders.LastOrDefault(o => Is(o, "merchant_id", request, "merchant_id")), "order");
                    case "transaction-inquiry":
                        return Found(transactions.LastOrDefault(t => Is(t, "reference_number", request, "reference_number")), "transaction");
                    case "inquire-latest":
                        return Found(transactions.LastOrDefault(t => Is(t, "merchant_id", request, "merchant_id")), "transaction");
                    default:
                        return (404, Error("no action " + action));
                }
            }
        }

        private (int, JObject) RequestToPay(JObject request)
        {
            long amount = (long?)request["amount_cents"] ?? 0;
            if (amount <= 0 || string.IsNullOrWhiteSpace((string)request["merchant_id"]))
                return (400, Error("amount_cents and merchant_id are required"));
            var order = new JObject
            {
                ["id"] = (orders.Count + 1).ToString(CultureInfo.InvariantCulture),
                ["created_at"] = DateTime.Now,
                ["amount_cents"] = amount,
                ["currency"] = (string)request["currency"] ?? "EGP",
                ["merchant_id"] = (string)request["merchant_id"],
                ["merchant_order_id"] = (string)request["merchant_order_id"],
                ["wallet_notification"] = (string)request["wallet_notification"],
                ["paid_amount_cents"] = 0,
                ["status"] = 1,
                ["detail"] = "W",
                ["message"] = "Waiting for the customer's payment"
            };
            orders.Add(order);
            return (201, order);
        }

        private (int, JObject) Notification(JObject request)
        {
            var transaction = new JObject
            {
                ["id"] = (transactions.Count + 1).ToString(CultureInfo.InvariantCulture),
                ["created_at"] = DateTime.Now,
                ["merchant_id"] = (string)request["merchant_id"],
                ["order_id"] = (string)request["order_id"],
                ["reference_number"] = (string)request["retrieval_ref_no"],
                ["success"] = true,
                ["is_void"] = false,
                ["is_refund"] = false,
                ["status"] = 1,
                ["detail"] = "L"
            };
            transactions.Add(transaction);
            var order = orders.LastOrDefault(o => Is(o, "id", request, "order_id") || Is(o, "merchant_order_id", request, "order_id"));
            if (order != null)
                order["detail"] = "L";
            return (200, new JObject { ["ack"] = "received", ["status"] = 1 });
        }

        private static bool Is(JObject record, string field, JObject request, string requestField)
        {
            string wanted = (string)request[requestField];
            return !string.IsNullOrEmpty(wanted) && (string)record[field] == wanted;
        }

        private static (int, JObject) Found(JObject record, string what)
        {
            return record == null ? (404, Error("no such " + what)) : (200, record);
        }

        private static JObject Error(string message)
        {
            return new JObject { ["status"] = 0, ["detail"] = "E", ["message"] = message };
        }
    }
}
