/*
 * Per-group settings: nullable CyberSource, MPGS and MIGS account IDs, feature flags, tokenization
 * type, a settlement currency code and a notify URL.
 */
using Common.Constants;

namespace Common.DbPropertyLayer
{
    public class GroupCategoryCodeAccounts
    {
        public long Id { get; set; }

        public long GroupId { get; set; }

        public long? CyberSourceAccountId { get; set; }

        public long? MPGSAccountId { get; set; }

        public long? MIGSAccountId { get; set; }

        public bool PayLinkEnabled { get; set; }

        public bool EnForce3DS { get; set; }

        public bool IsTokenized { get; set; }

        /// <summary>
        /// TokenizationType is a nullable int set apart from IsTokenized, and the class does not
        /// tie the two together.
        /// </summary>
        public int? TokenizationType { get; set; }

        public bool InvoiceCloudEnable { get; set; }

        public int SettlementCurrency { get; set; }

        public bool MomopayEnable { get; set; }

        public string NotifyURL { get; set; }
    }
}
