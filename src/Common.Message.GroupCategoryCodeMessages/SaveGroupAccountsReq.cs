/*
 * Request to save a group's account settings. It matches FetchGroupAccountsRes field for field,
 * except that it has no Is3ds2 and adds BankId and GroupId.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;

namespace Common.Message.GroupCategoryCodeMessages
{
    [Serializable]
    public class SaveGroupAccountsReq : TransformRequestBase
    {

        /// <summary>
        /// Id of the account record being saved, kept separate from GroupId.
        /// </summary>
        public long Id { get; set; }

        public long BankId { get; set; }

        public long GroupId { get; set; }

        public CyberSourceAccount CyberSourceAccount { get; set; }

        public MiGSAccount MiGSAccount { get; set; }
        public MPGSAccount MPGSAccount { get; set; }

        public bool PayLinkEnabled { get; set; }

        public bool EnForce3DS { get; set; }

        public bool IsTokenized { get; set; }

        /// <summary>
        /// Nullable, so a save can leave the tokenization type unset even when IsTokenized is sent.
        /// </summary>
        public int? TokenizationType { get; set; }

        public bool InvoiceCloudEnable { get; set; }
        public int SettlementCurrency { get; set; }
        public bool MomopayEnable { get; set; }
        public string NotifyURL { get; set; }
    }
}
