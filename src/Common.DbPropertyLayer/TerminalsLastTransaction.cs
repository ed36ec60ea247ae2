/*
 * Pairs a decimal TerminalId with one transaction Date, the merchant and terminal names, and a
 * TotalCount.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TerminalsLastTransaction
    {
        public virtual int TotalCount { get; set; }
        public virtual decimal TerminalId { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual string Merchant { get; set; }
        public virtual string TerminalName { get; set; }
    }
}
