/*
 * Response data contract describing a merchant's channel configuration: which payment channels and
 * options are on, the account references and account view-model lists for each channel,
 * notification settings, terms and conditions, and profile details such as name, address and
 * location. PWMSRefundReq embeds this type as its MerchantChannel member, so the same settings can
 * travel with a refund. No member sets EmitDefaultValue = false, so nulls, false flags and zeros
 * are all written out.
 */
using Framework.Definitions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Common.DbPropertyLayer;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class FetchMerchantChannelRes : ResponseBase
    {
        [DataMember]
        public bool IsAllowCard { get; set; }
        [DataMember]
        public bool IsAllowPoint { get; set; }
        [DataMember]
        public bool IsAllowTahweel { get; set; }
        [DataMember]
        public bool IsAllowmVisa { get; set; }
        /// <summary>
        /// Nullable account references: null means no account of that kind is set, which stays
        /// distinct from a zero value.
        /// </summary>
        [DataMember]
        public long? MasterPathAccountId { get; set; }
        /// <summary>
        /// Although named like ids, these three members are lists of account view models, so a
        /// merchant can carry zero, one or several accounts per channel, and each list is null
        /// until assigned.
        /// </summary>
        [DataMember]
        public List<MiGSAccountVM> MiGSAccountId { get; set; }
        [DataMember]
        public List<MPGSAccountVM> MPGSAccountId { get; set; }
        [DataMember]
        public List<CyberSourceAccountVM> CyberSourceAccountId { get; set; }
        [DataMember]
        public long? TouchPointAccountId { get; set; }
        [DataMember]
        public long? EPGAccountId { get; set; }
        [DataMember]
        public long? mVisaAccountId { get; set; }
        [DataMember]
        public long? WalletAccountId { get; set; }
        [DataMember]
        public bool Enforce3DSecure { get; set; }
        /// <summary>
        /// Nullable, so a missing threshold amount stays distinct from zero; Enforce3DSecure is a
        /// separate flag.
        /// </summary>
        [DataMember]
        public decimal? AmountEnforce3DS { get; set; }
        [DataMember]
        public bool IsAuthCapture { get; set; }
        [DataMember]
        public bool IsAuthCaptureMPGS { get; set; }
        [DataMember]
        public bool IsAuthCaptureOneShotMPGS { get; set; }
        [DataMember]
        public bool IsInvoiceCloud { get; set; }
        [DataMember]
        public bool IsMeeza { get; set; }
        [DataMember]
        public bool IsNPG { get; set; }
        [DataMember]
        public bool IsmVisa { get; set; }
        [DataMember]
        public bool IsPayLink { get; set; }
        [DataMember]
        public bool IsSingleMessageForMeeza { get; set; }
        [DataMember]
        public bool IsTahweel { get; set; }
        /// <summary>
        /// The support-service merchant values use three different types, int, decimal and string,
        /// so callers convert when comparing them.
        /// </summary>
        [DataMember]
        public int MerchantRefIdForSupportServices { get; set; }
        [DataMember]
        public decimal MerchantIdForSupportServices { get; set; }
        [DataMember]
        public string MerchantAcqIdForSupportServices { get; set; }
        [DataMember]
        public string NotifyURL { get; set; }
        [DataMember]
        public string NotifySecretKey { get; set; }
        [DataMember]
        public string AggNotifyURL { get; set; }
        [DataMember]
        public string AggNotifySecretKey { get; set; }
        [DataMember]
        public bool TermsAndConditionsEnabled { get; set; }
        [DataMember]
        public string TermsAndConditions { get; set; }
        [DataMember]
        public bool IsTerminalsActive { get; set; }
        [DataMember]
        public string MerchantSecureKey { get; set; }
        [DataMember]
        public string Address1 { get; set; }
        /// <summary>
        /// Nullable doubles, null when no value was supplied.
        /// </summary>
        [DataMember]
        public double? Lat { get; set; }
        [DataMember]
        public double? Lang { get; set; }
        [DataMember]
        public int? CategoryCodeId { get; set; }
        [DataMember]
        public long? StateId { get; set; }
        [DataMember]
        public long? CountryId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public bool IsDomesticRoute { get; set; }
        [DataMember]
        public bool IsBankActive { get; set; }
        /// <summary>
        /// The virtual members from here down can be overridden in a derived type; virtual has no
        /// effect on how the data contract serializer writes them.
        /// </summary>
        [DataMember]
        public virtual bool IsR2PBulk { get; set; }
        [DataMember]
        public virtual bool IsSetmVisaBinRange { get; set; }
        [DataMember]
        public virtual bool IsAuthCaptureCyberSource { get; set; }
        [DataMember]
        public virtual bool IsAuthCaptureEPG { get; set; }
        [DataMember]
        public virtual bool IsPresentment { get; set; }
        [DataMember]
        public virtual bool IsMeezaPreAuth { get; set; }

        /// <summary>
        /// Non-nullable long, so an unset UPG merchant id serializes as 0.
        /// </summary>
        [DataMember]
        public virtual long UPGMerchantId { get; set; }
        [DataMember]
        public virtual string SecretKey { get; set; }
        [DataMember]
        public virtual string WebTerminalId { get; set; }
        [DataMember]
        public virtual string DigitalQRTerminalId { get; set; }
        [DataMember]
        public virtual bool IsmVisaEnabled { get; set; }
        [DataMember]
        public virtual bool IsMeezaDigitalEnabled { get; set; }
        [DataMember]
        public virtual bool IsDigitalQR { get; set; }
        [DataMember]
        public virtual bool IsUPG { get; set; }

        [DataMember]
        public virtual long UPGAccountId { get; set; }
        [DataMember]
        public virtual string UPGSecretKey { get; set; }
        [DataMember]
        public virtual string UPGAccessKey { get; set; }
        [DataMember]
        public bool IsBenefit { get; set; }
        [DataMember]
        public bool IsPayShield { get; set; }       
    }
}
