/*
 * Holds an Id with a foreign currency, amount and exchange rate; the amount and the rate are
 * strings, not numbers.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class DCCTransaction
    {
        public virtual Int64 Id { get; set; }
        public virtual string ForeignCurrency { get; set; }
        public virtual string ForeignAmount { get; set; }
        public virtual string ExchangeRate { get; set; }

    }
}
