/*
 * Extends Bank with TotalCount and two non-virtual boolean flags.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchBank : Bank
    {

        public virtual Int32 TotalCount { get; set; }
        public  bool IsEcommerce_ICS { get; set; }
        public  bool IsPos_ICS { get; set; }
    }
}
