// Stands in for the MPGS gateway: checkout sessions (CREATE_CHECKOUT_SESSION), 3-D Secure enrolment checks
// (CHECK_3DS_ENROLLMENT: a valid Visa or Mastercard card is enrolled, its holder sent to the gateway's ACS), the ACS that
// authenticates the holder and hands back a PaRes, the PaRes processing (PROCESS_ACS_RESULT) and payments (PAY,
// AUTHORIZE: approved while the card's total stays within its limit), each answered from the request and what the
// gateway kept of the earlier ones.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs.Mpgs
{
    public class Gateway
    {
        private readonly string acsAddress;
        private readonly decimal cardLimit;
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly Dictionary<string, string> enrolled = new Dictionary<string, string>();
        private readonly HashSet<string> authenticated = new HashSet<string>();
        private readonly Dictionary<string, decimal> spent = new Dictionary<string, decimal>();
        private int lastNumber;

        public Gateway(string acsAddress, decimal cardLimit)
        {
            this.acsAddress = acsAddress;
            this.cardLimit = cardLimit;
        }

        /// <summary>The answer to an API request; <paramref name="id"/> is the 3-D Secure id of its address, if any (a PaRes is
        /// processed at the 3-D Secure id it was given for).</summary>
        public JObject Handle(JObject request, string id)
        {
            lock (sessions)
            {
                switch ((string)request["apiOperation"])
                {
                    case "CREATE_CHECKOUT_SESSION":
                        string session = "SESSION" + Next().ToString("D10", CultureInfo.InvariantCulture);
                        sessions.Add(session);
                        return new JObject { ["result"] = "SUCCESS", ["session"] = new JObject { ["id"] = session, ["version"] = "1" } };
                    case "CHECK_3DS_ENROLLMENT":
                        return CheckEnrollment(request, id);
                    case "PROCESS_ACS_RESULT":
                        return ProcessAcsResult(request, id);
                    case "PAY":
                    case "AUTHORIZE":
                        return Pay(request);
                    default:
                        return Error("INVALID_REQUEST", "apiOperation " + (string)request["apiOperation"] + " is not supported");
                }
            }
        }

        /// <summary>The ACS: the holder of a card checked for 3-D Secure id authenticates; answers the PaRes, or null.</summary>
        public string Authenticate(string id)
        {
            lock (sessions)
            {
                if (id == null || !enrolled.ContainsKey(id))
                    return null;
                authenticated.Add(id);
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(id + ":Y"));
            }
        }

        private JObject CheckEnrollment(JObject request, string id)
        {
            string session = (string)request.SelectToken("session.id");
            if (session != null && !sessions.Contains(session))
                return Error("INVALID_REQUEST", "unknown session " + session);
            string pan = (string)request.SelectToken("sourceOfFunds.provided.card.number") ?? string.Empty;
            string month = (string)request.SelectToken("sourceOfFunds.provided.card.expiry.month");
            string year = (string)request.SelectToken("sourceOfFunds.provided.card.expiry.year");
            if (!Valid(pan, month, year))
                return Error("INVALID_REQUEST", "invalid card");

            id = id ?? Next().ToString(CultureInfo.InvariantCulture);
            bool isEnrolled = pan.StartsWith("4", StringComparison.Ordinal) || pan.StartsWith("5", StringComparison.Ordinal);
            enrolled[id] = pan;
            var secure = new JObject { ["veResEnrolled"] = isEnrolled ? "Y" : "N" };
            if (isEnrolled)
                secure["authenticationRedirect"] = new JObject
                {
                    ["customized"] = new JObject
                    {
                        ["acsUrl"] = acsAddress + id,
                        ["paReq"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(id + ":" + pan.Substring(pan.Length - 4)))
                    }
                };
            return new JObject
            {
                ["result"] = "SUCCESS",
                ["3DSecureId"] = id,
                ["3DSecure"] = secure,
                ["response"] = new JObject { ["gatewayRecommendation"] = isEnrolled ? "PROCEED" : "DO_NOT_PROCEED" }
            };
        }

        private JObject ProcessAcsResult(JObject request, string secureId)
        {
            string paRes = (string)request.SelectToken("3DSecure.paRes");
            string id;
            try
            {
                id = Encoding.UTF8.GetString(Convert.FromBase64String(paRes ?? string.Empty)).Split(':')[0];
            }
            catch (FormatException)
            {
                return Error("INVALID_REQUEST", "invalid paRes");
            }
            if (!enrolled.ContainsKey(id) || id != secureId)
                return Error("INVALID_REQUEST", "unknown 3-D Secure id");

            bool ok = authenticated.Contains(id);
            string pan = enrolled[id];
            return new JObject
            {
                ["result"] = "SUCCESS",
                ["3DSecureId"] = id,
                ["3DSecure"] = new JObject
                {
                    ["veResEnrolled"] = "Y",
                    ["paResStatus"] = ok ? "Y" : "N",
                    ["acsEci"] = ok ? (pan.StartsWith("5", StringComparison.Ordinal) ? "02" : "05") : "07",
                    ["authenticationToken"] = ok ? Convert.ToBase64String(Encoding.UTF8.GetBytes("AUTH" + id)) : null,
                    ["xid"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(id))
                },
                ["response"] = new JObject { ["gatewayRecommendation"] = ok ? "PROCEED" : "DO_NOT_PROCEED" }
            };
        }

        /// <summary>
        /// Approval here rests only on the card number, expiry, amount and the card's running
        /// total; the currency, session and any 3-D Secure id in the request are not read, whereas
        /// the real gateway requires an order currency.
        /// </summary>
        private JObject Pay(JObject request)
        {
            string pan = (string)request.SelectToken("sourceOfFunds.provided.card.number") ?? string.Empty;
            // A malformed amount makes decimal.Parse throw out of Handle instead of giving an
            // ERROR answer, as the real gateway does for an invalid field.
            decimal amount = decimal.Parse((string)request.SelectToken("order.amount") ?? "0", CultureInfo.InvariantCulture);
            bool valid = Valid(pan, (string)request.SelectToken("sourceOfFunds.provided.card.expiry.month"),
                (string)request.SelectToken("sourceOfFunds.provided.card.expiry.year"));
            spent.TryGetValue(pan, out decimal used);
            string code = !valid ? "14" : used + amount > cardLimit ? "51" : "00";
            if (code == "00")
                spent[pan] = used + amount;
            int number = Next();
            return new JObject
            {
                ["result"] = code == "00" ? "SUCCESS" : "FAILURE",
                ["order"] = new JObject { ["amount"] = amount, ["status"] = code == "00" ? ((string)request["apiOperation"] == "PAY" ? "CAPTURED" : "AUTHORIZED") : "FAILED" },
                ["response"] = new JObject { ["gatewayCode"] = code == "00" ? "APPROVED" : "DECLINED", ["acquirerCode"] = code, ["acquirerMessage"] = code == "00" ? "Approved" : "Declined" },
                ["authorizationResponse"] = new JObject { ["responseCode"] = code, ["stan"] = number.ToString("D6"), ["transactionIdentifier"] = "TID" + number.ToString("D9") },
                ["transaction"] = new JObject
                {
                    ["id"] = number.ToString(CultureInfo.InvariantCulture),
                    ["authorizationCode"] = code == "00" ? (number * 7919 % 1000000).ToString("D6") : null,
                    ["receipt"] = "R" + number.ToString("D11")
                }
            };
        }

        private int Next()
        {
            return ++lastNumber;
        }

        private static bool Valid(string pan, string month, string year)
        {
            if (pan.Length < 12 || !pan.All(char.IsDigit))
                return false;
            int sum = 0;
            for (int i = 0; i < pan.Length; i++)
            {
                int digit = pan[pan.Length - 1 - i] - '0';
                sum += i % 2 == 1 ? (digit * 2 > 9 ? digit * 2 - 9 : digit * 2) : digit;
            }
            if (sum % 10 != 0)
                return false;
            int m, y;
            // A month or year that is missing or not a number counts as valid here, while the real
            // gateway rejects a malformed expiry.
            return !int.TryParse(month, out m) || !int.TryParse(year, out y) || new DateTime(2000 + y, m, 1).AddMonths(1) > DateTime.Today;
        }

        private static JObject Error(string cause, string explanation)
        {
            return new JObject { ["result"] = "ERROR", ["error"] = new JObject { ["cause"] = cause, ["explanation"] = explanation } };
        }
    }
}
