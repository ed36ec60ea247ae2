/*
 * Extends TransactionRoute with TotalCount, bank name and code, host name and optional id, and two
 * server IP and port pairs.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchTransactionRoute : TransactionRoute
    {
        public virtual Int32 TotalCount { get; set; }
        public virtual string BankName { get; set; }
        public virtual string BankCode { get; set; }





        public virtual string HostName { get; set; }
        /// <summary>
        /// The IP addresses and ports are plain strings, so nothing here checks their format or
        /// range.
        /// </summary>
        public virtual string ServerIP1 { get; set; }
        public virtual string ServerPort1 { get; set; }
        public virtual string ServerIP2 { get; set; }
        public virtual string ServerPort2 { get; set; }
        public virtual Int32? HostId { get; set; }
        
    }
}
