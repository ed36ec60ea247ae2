/*
 * Request and response for loading a merchant's MDR template together with its exceptional rows.
 * The response returns them both as raw MerchantMDRExpTemplate entries and as
 * MerchantMDRExceptionalVM objects.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchMerchantMDRTemplateReq : TransformRequestBase
    {
        /// <summary>
        /// All three filters are nullable, so any of them can be left unset rather than sent as
        /// zero.
        /// </summary>
        [DataMember()]
        public virtual long? BankMDRTemplateId { get; set; }

        [DataMember()]
        public virtual long? MerchantSettlementId { get; set; }
        [DataMember()]
        public virtual Int32? TerminalTypeId { get; set; }
        
    }



    /// <summary>
    /// Adds a channel id, six rule-kind flags and a RuleOrder string on top of the
    /// MerchantMDRExceptional entity.
    /// </summary>
    public class MerchantMDRExceptionalVM : MerchantMDRExceptional
    {
        public Int32 ChanelId { get; set; }
        public bool IsBinRule { get; set; }
        public bool IsSeasonalRule { get; set; }
        public bool IsAmountRule { get; set; }
        public bool IsMIDRule { get; set; }
        public bool IsMCCRule { get; set; }
        public bool IsInstallment { get; set; }
        public string RuleOrder { get; set; }
    }
    [DataContract]
    public class FetchMerchantMDRTemplateRes : TransformResponseBase
    {
        [DataMember()]
        public virtual List<MerchantMDRExpTemplate> MerchantMDRExpTemplate { get; set; }
        [DataMember()]
        public virtual List<MerchantMDRExceptionalVM> MerchantMDRExceptional { get; set; }
       

    }
}
