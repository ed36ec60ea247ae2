/*
 * Holds one merchant's profile and configuration as a plain data object: identity and contact
 * fields, location, a long run of feature flags, and optional ids for the account records it can
 * link to, many of them beside a navigation property of the matching type. The constructor creates
 * every collection navigation as an empty HashSet. It leaves the single-valued navigations null
 * and the scalar properties at their language defaults. Other records refer to a merchant through
 * an int or int? property named MerchantRefID or MerchantRefId, for example LBAnonymousData,
 * MerchantAccount, MerchantActivationAudit and MerchantBranch.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class Merchant
    {
        /// <summary>
        /// All 26 collections get an empty HashSet, so a new Merchant can have items added or be
        /// enumerated at once. Each set holds a given item only once, by the item type's equality.
        /// </summary>
        public Merchant()
        {
            this.AggAMSTransactions = new HashSet<AggAMSTransaction>();
            this.AMSTransactions = new HashSet<AMSTransaction>();
            this.BulkDisputeDetails = new HashSet<BulkDisputeDetail>();
            this.BulkOrderFiles = new HashSet<BulkOrderFile>();
            this.CommunicationLogs = new HashSet<CommunicationLog>();
            this.CyberSourceAccounts = new HashSet<CyberSourceAccount>();
            this.LBAnonymousDatas = new HashSet<LBAnonymousData>();
            this.ShadowBalanceAudits = new HashSet<ShadowBalanceAudit>();
            this.MerchantBranches = new HashSet<MerchantBranch>();
            this.MerchantDatas = new HashSet<MerchantData>();
            this.MerchantDocuments = new HashSet<MerchantDocument>();
            this.MerchantActivationAudits = new HashSet<MerchantActivationAudit>();
            this.MerchantRequests = new HashSet<MerchantRequest>();
            this.MerchantSVANodeReports = new HashSet<MerchantSVANodeReport>();
            this.MiGSAccounts = new HashSet<MiGSAccount>();
            this.MomoPayCallBackRequests = new HashSet<MomoPayCallBackRequest>();
            this.MomoPaySettelmentAfterDeliveries = new HashSet<MomoPaySettelmentAfterDelivery>();
            this.MPGSAccounts = new HashSet<MPGSAccount>();
            this.mVisaAccounts = new HashSet<mVisaAccount>();
            this.QROrders = new HashSet<QROrder>();
            this.TerminalMerchants = new HashSet<TerminalMerchant>();
            this.TerminalMerchantBatches = new HashSet<TerminalMerchantBatch>();
            this.Transactions = new HashSet<Transaction>();
            this.Transactions1 = new HashSet<Transaction>();
            this.UserNotifications = new HashSet<UserNotification>();
            this.MerchantAccounts = new HashSet<MerchantAccount>();
        }
    
        public int MerchantRefID { get; set; }
        /// <summary>
        /// MerchantID is a decimal, while MerchantRefID is an int, so the two hold separate values.
        /// A decimal keeps long digit strings exactly: 123456789012345 fits, where an int tops out
        /// at 2147483647.
        /// </summary>
        public decimal MerchantID { get; set; }
        public string MerchantName { get; set; }
        /// <summary>
        /// Plain bool flags such as this one start false on a new Merchant. The
        /// Nullable&lt;bool&gt; flags mixed among them start as null, so the two kinds must be read
        /// differently.
        /// </summary>
        public bool IsTerminalsActive { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        /// <summary>
        /// Logo stores the byte array reference as it was assigned, so a caller that later edits
        /// that array also changes this merchant's logo.
        /// </summary>
        public byte[] Logo { get; set; }
        public Nullable<int> CategoryCodeID { get; set; }
        public string ContractRefNo { get; set; }
        /// <summary>
        /// Lang and Lat are nullable doubles, so a merchant may have no coordinates, and each can
        /// be null regardless of the other.
        /// </summary>
        public Nullable<double> Lang { get; set; }
        public Nullable<double> Lat { get; set; }
        public Nullable<long> BankId { get; set; }
        public string AcquirerId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsAlleRioEnabled { get; set; }
        public string NotifyURL { get; set; }
        public bool IsInvoiceCloud { get; set; }
        /// <summary>
        /// The account ids from here on are nullable. A merchant can be stored with none of them
        /// set, and a null id leaves the matching navigation, where one exists, to be set or loaded
        /// separately.
        /// </summary>
        public Nullable<long> WalletAccountId { get; set; }
        public Nullable<int> MerchantParentId { get; set; }
        public Nullable<long> MiGSAccountId { get; set; }
        public Nullable<long> MPGSAccountId { get; set; }
        public Nullable<long> MasterPathAccountId { get; set; }
        public Nullable<long> mVisaAccountId { get; set; }
        public Nullable<long> TransactionLimitId { get; set; }
        public Nullable<long> AggregatorAccountId { get; set; }
        public Nullable<long> CountryId { get; set; }
        public Nullable<long> StateId { get; set; }
        public string CommercialRegNo { get; set; }
        public string ContactPersonName { get; set; }
        public string ContactPersonPhone { get; set; }
        public string ContactPersonNationalId { get; set; }
        public Nullable<int> SettlementId { get; set; }
        /// <summary>
        /// CanRefund is one of several Nullable&lt;bool&gt; flags on this class. Reading one with
        /// == true treats null as false, while .Value throws InvalidOperationException when it is
        /// null, so each caller must pick how null behaves.
        /// </summary>
        public Nullable<bool> CanRefund { get; set; }
        public bool IsmVisa { get; set; }
        public bool IsTahweel { get; set; }
        public string NotifySecretKey { get; set; }
        /// <summary>
        /// Enforce3DSecure and the later AmountEnforce3DS are stored independently; nothing in this
        /// class ties one to the other.
        /// </summary>
        public Nullable<bool> Enforce3DSecure { get; set; }
        public string MerchantSecureKey { get; set; }
        public Nullable<bool> IsPayLink { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        public Nullable<bool> IsMDRExp { get; set; }
        public Nullable<long> BankMDRTemplateId { get; set; }
        public Nullable<bool> IsSVAAccount { get; set; }
        public bool IsMeeza { get; set; }
        public bool IsSingleMessageForMeeza { get; set; }
        public bool IsAuthCapture { get; set; }
        public bool TermsAndConditionsEnabled { get; set; }
        /// <summary>
        /// TermsAndConditions is a string kept apart from the TermsAndConditionsEnabled flag, so
        /// either can be set without the other.
        /// </summary>
        public string TermsAndConditions { get; set; }
        public bool IsAuthCaptureOneShotMPGS { get; set; }
        public bool IsAuthCaptureMPGS { get; set; }
        public bool IsAggregator { get; set; }
        public Nullable<int> AggregatorId { get; set; }
        public bool IsMeezaPreAuth { get; set; }
        public bool IsMIGS { get; set; }
        public bool IsMPGS { get; set; }
        public bool IsDomesticRoute { get; set; }
        public bool IsR2PBulk { get; set; }
        public bool IsSetmVisaBinRange { get; set; }
        public Nullable<long> BulkMerchantMasterId { get; set; }
        public Nullable<bool> IsLBAnonymousSecureHash { get; set; }
        public bool AllowM2M { get; set; }
        public bool AllowCashOut { get; set; }
        public bool AllowCashIn { get; set; }
        public Nullable<long> CyberSourceAccountId { get; set; }
        public bool IsCyberSource { get; set; }
        public bool IsAuthCaptureCyberSource { get; set; }
        public bool IsPresentment { get; set; }
        public bool IsMerchantApp { get; set; }
        public bool IsMobileSDK { get; set; }
        public bool IsDocumentsReceived { get; set; }
        public Nullable<bool> IsSettledByAggregator { get; set; }
        public Nullable<bool> IsLBAnonymousSecureHashVersionTwo { get; set; }
        public string MerchantNameAr { get; set; }
        public Nullable<bool> IsDeclineNot3DS { get; set; }
        public Nullable<bool> VPOSEnabled { get; set; }
        public Nullable<long> UPGAccountId { get; set; }
        public Nullable<bool> IsUPG { get; set; }
        public string MerchantPayLinkUrl { get; set; }
        public Nullable<long> EPGAccountId { get; set; }
        public bool IsEPG { get; set; }
        public bool IsAuthCaptureEPG { get; set; }
        public bool PrivoraPay { get; set; }
        public bool QREmv { get; set; }
        public bool QRLink { get; set; }
        public Nullable<bool> IsManualSettlement { get; set; }
        public Nullable<int> SubMerchnatSettledTypeId { get; set; }
        public string CreditorAccountNumber { get; set; }
        public string CreditorBank { get; set; }
        public string MerchantGroup { get; set; }
        public Nullable<long> TouchPointAccountId { get; set; }
        public bool IsTouchPoint { get; set; }
        public bool IsApplePay { get; set; }
        public Nullable<long> ApplePayAccountId { get; set; }
        /// <summary>
        /// AmountEnforce3DS is a nullable decimal, so an unset amount reads as null rather than 0,
        /// and a set amount such as 150.75 is kept exactly.
        /// </summary>
        public Nullable<decimal> AmountEnforce3DS { get; set; }
        public Nullable<bool> IsBenefit { get; set; }
        /// <summary>
        /// BenefitAccountId is int?, while the account ids next to it are long?. Moving a value
        /// from one of those into it needs an explicit cast, which cannot hold anything above
        /// 2147483647.
        /// </summary>
        public Nullable<int> BenefitAccountId { get; set; }
        public Nullable<bool> IsNPG { get; set; }
        public Nullable<bool> IsMoMoPay { get; set; }
        public Nullable<long> MoMoPayAccountId { get; set; }
        public bool IsTokenized { get; set; }
        public Nullable<long> TokenizationAccountId { get; set; }
        public Nullable<bool> IsPayShield { get; set; }
        public bool IsDirectApiIntegration { get; set; }
    
        /// <summary>
        /// Single-valued navigations such as AggregatorAccount stay null on a new Merchant; only
        /// the collection navigations are created by the constructor.
        /// </summary>
        public virtual ICollection<AggAMSTransaction> AggAMSTransactions { get; set; }
        public virtual AggregatorAccount AggregatorAccount { get; set; }
        public virtual ICollection<AMSTransaction> AMSTransactions { get; set; }
        public virtual ApplePayAccount ApplePayAccount { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual BankMDRTemplate BankMDRTemplate { get; set; }
        public virtual BenefitAccount BenefitAccount { get; set; }
        public virtual ICollection<BulkDisputeDetail> BulkDisputeDetails { get; set; }
        public virtual BulkMerchantMaster BulkMerchantMaster { get; set; }
        public virtual ICollection<BulkOrderFile> BulkOrderFiles { get; set; }
        public virtual ICollection<CommunicationLog> CommunicationLogs { get; set; }
        public virtual Country Country { get; set; }
        public virtual CountryState CountryState { get; set; }
        /// <summary>
        /// This collection and the single CyberSourceAccount reference next to it are separate
        /// properties with the same element type, so setting one does not change the other. Two
        /// more account types are held both ways further down.
        /// </summary>
        public virtual ICollection<CyberSourceAccount> CyberSourceAccounts { get; set; }
        public virtual CyberSourceAccount CyberSourceAccount { get; set; }
        public virtual EPGAccount EPGAccount { get; set; }
        public virtual ICollection<LBAnonymousData> LBAnonymousDatas { get; set; }
        /// <summary>
        /// This navigation is the other side of MasterVisaAccount.Merchants.
        /// </summary>
        public virtual MasterVisaAccount MasterVisaAccount { get; set; }
        public virtual ICollection<ShadowBalanceAudit> ShadowBalanceAudits { get; set; }
        public virtual MerchantCategoryCode MerchantCategoryCode { get; set; }
        public virtual MerchantSettlement MerchantSettlement { get; set; }
        public virtual MoMoPayAccount MoMoPayAccount { get; set; }
        public virtual mVisaAccount mVisaAccount { get; set; }
        public virtual TokenizationAccount TokenizationAccount { get; set; }
        public virtual TouchPointAccount TouchPointAccount { get; set; }
        public virtual UPGAccountData UPGAccountData { get; set; }
        public virtual ICollection<MerchantBranch> MerchantBranches { get; set; }
        public virtual ICollection<MerchantData> MerchantDatas { get; set; }
        public virtual ICollection<MerchantDocument> MerchantDocuments { get; set; }
        public virtual ICollection<MerchantActivationAudit> MerchantActivationAudits { get; set; }
        public virtual ICollection<MerchantRequest> MerchantRequests { get; set; }
        public virtual ICollection<MerchantSVANodeReport> MerchantSVANodeReports { get; set; }
        public virtual MiGSAccount MiGSAccount { get; set; }
        public virtual ICollection<MiGSAccount> MiGSAccounts { get; set; }
        public virtual ICollection<MomoPayCallBackRequest> MomoPayCallBackRequests { get; set; }
        public virtual ICollection<MomoPaySettelmentAfterDelivery> MomoPaySettelmentAfterDeliveries { get; set; }
        public virtual ICollection<MPGSAccount> MPGSAccounts { get; set; }
        public virtual ICollection<mVisaAccount> mVisaAccounts { get; set; }
        public virtual ICollection<QROrder> QROrders { get; set; }
        public virtual ICollection<TerminalMerchant> TerminalMerchants { get; set; }
        public virtual ICollection<TerminalMerchantBatch> TerminalMerchantBatches { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
        /// <summary>
        /// Transactions1 is a second, separate set of Transaction beside Transactions. Adding an
        /// item to one leaves the other unchanged, so code must choose the set that matches the
        /// relationship it means.
        /// </summary>
        public virtual ICollection<Transaction> Transactions1 { get; set; }
        public virtual TransactionLimit TransactionLimit { get; set; }
        public virtual ICollection<UserNotification> UserNotifications { get; set; }
        public virtual WalletAccount WalletAccount { get; set; }
        public virtual ICollection<MerchantAccount> MerchantAccounts { get; set; }
    }
}
