// Stands in for the card host: the issuer's side of its cards. A card number must pass the Luhn check and its card must
// not have expired; each card has an open-to-buy limit (the same for every card, given at start) that its approved
// sales use up and its refunds give back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs.CardHost
{
    public class Cards
    {
        private readonly long limit;
        private readonly Dictionary<string, long> spent = new Dictionary<string, long>();

        public Cards(long limit)
        {
            this.limit = limit;
        }

        /// <summary>The response code of a transaction: 00 approved, 14 invalid card, 54 expired card, 51 over the card's limit.</summary>
        public string Authorize(string pan, string expiry, long amount, bool refund)
        {
            if (pan.Length < 12 || !pan.All(char.IsDigit) || !Luhn(pan))
                return "14";
            if (Expired(expiry))
                return "54";
            lock (spent)
            {
                spent.TryGetValue(pan, out long used);
                if (refund)
                {
                    spent[pan] = Math.Max(0, used - amount);
                    return "00";
                }
                if (used + amount > limit)
                    return "51";
                spent[pan] = used + amount;
                return "00";
            }
        }

        /// <summary>The amount still open to buy on a card.</summary>
        public long OpenToBuy(string pan)
        {
            lock (spent)
                return limit - (spent.TryGetValue(pan, out long used) ? used : 0);
        }

        private static bool Luhn(string pan)
        {
            int sum = 0;
            for (int i = 0; i < pan.Length; i++)
            {
                int digit = pan[pan.Length - 1 - i] - '0';
                if (i % 2 == 1)
                    digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
                sum += digit;
            }
            return sum % 10 == 0;
        }

        /// <summary>An expiry YYMM before this month; no expiry is taken as valid.</summary>
        private static bool Expired(string expiry)
        {
            if (string.IsNullOrEmpty(expiry) || expiry.Length < 4)
                return false;
            if (!int.TryParse(expiry.Substring(0, 2), out int year) || !int.TryParse(expiry.Substring(2, 2), out int month) || month < 1 || month > 12)
                return true;
            return new DateTime(2000 + year, month, 1).AddMonths(1) <= DateTime.Today;
        }
    }
}
