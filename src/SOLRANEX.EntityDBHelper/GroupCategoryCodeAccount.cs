/*
 * Entity that binds one group category code to payment gateway accounts and per-group settings
 * such as 3DS enforcement, tokenization, pay links, settlement currency and a notify URL.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class GroupCategoryCodeAccount
    {
        public long Id { get; set; }
        public long GroupId { get; set; }
        /// <summary>
        /// Each of the three gateway account ids is nullable, so a row can reference any
        /// combination of CyberSourceAccountId, MIGSAccountId and MPGSAccountId, or none of them.
        /// </summary>
        public Nullable<long> CyberSourceAccountId { get; set; }
        public Nullable<long> MIGSAccountId { get; set; }
        public Nullable<long> MPGSAccountId { get; set; }
        public bool PayLinkEnabled { get; set; }
        public bool EnForce3DS { get; set; }
        public Nullable<int> TokenizationType { get; set; }
        public bool IsTokenized { get; set; }
        public bool InvoiceCloudEnable { get; set; }
        public int SettlementCurrency { get; set; }
        public bool MomopayEnable { get; set; }
        public string NotifyURL { get; set; }
    
        public virtual CyberSourceAccount CyberSourceAccount { get; set; }
        public virtual GroupCategoryCode GroupCategoryCode { get; set; }
        public virtual MiGSAccount MiGSAccount { get; set; }
        public virtual MPGSAccount MPGSAccount { get; set; }
    }
}
