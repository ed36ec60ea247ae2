/*
 * Extends MerchantBranch with TotalCount, MerchantName, BankId, and a 64-bit MerchantID alongside
 * the Int32 MerchantRefId it inherits.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchMerchantBranch : MerchantBranch
    {
        public virtual Int32 TotalCount { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual Int64 BankId { get; set; }
        public virtual Int64 MerchantID { get; set; }


    }
}
