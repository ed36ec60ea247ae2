/*
 * A payment terminal row: its settings, flags for each payment channel it handles, update
 * scheduling, and links to its bank, application version, configuration profile, host, and related
 * orders, logs and audits. Scalar columns such as BankId, ApplicationVersionId and mVisaAccountId
 * sit beside navigation properties for the same rows. The collection navigations are virtual
 * ICollection members, and the constructor fills each one with an empty set.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Terminal
    {
        /// <summary>
        /// An empty HashSet in each collection lets code add related rows to a new terminal at
        /// once, and lets it enumerate the collections without a null check.
        /// </summary>
        public Terminal()
        {
            this.CommunicationLogs = new HashSet<CommunicationLog>();
            this.InventoryItems_InventoryTerminal = new HashSet<InventoryItems_InventoryTerminal>();
            this.InventoryItems_SIMCard = new HashSet<InventoryItems_SIMCard>();
            this.LBAnonymousDatas = new HashSet<LBAnonymousData>();
            this.MerchantRequests = new HashSet<MerchantRequest>();
            this.MomoPayCallBackRequests = new HashSet<MomoPayCallBackRequest>();
            this.MomoPaySettelmentAfterDeliveries = new HashSet<MomoPaySettelmentAfterDelivery>();
            this.QROrders = new HashSet<QROrder>();
            // QROrder is reached from Terminal through two separate collections, QROrders and
            // QROrders1, so the two sets are created and filled independently.
            this.QROrders1 = new HashSet<QROrder>();
            this.mVisaAccounts = new HashSet<mVisaAccount>();
            this.mVisaOrders = new HashSet<mVisaOrder>();
            this.TerminalMerchants = new HashSet<TerminalMerchant>();
            this.TerminalActivationAudits = new HashSet<TerminalActivationAudit>();
        }
    
        /// <summary>
        /// NodeId is the int that TerminalMerchant, TerminalActivationAudit, TerminalUser and
        /// TerminalsHeartBeat use to name a terminal, while TerminalId is a decimal, the same type
        /// as Transaction.TerminalId.
        /// </summary>
        public int NodeId { get; set; }
        public decimal TerminalId { get; set; }
        public Nullable<int> ApplicationVersionId { get; set; }
        public Nullable<int> ConfigurationProfile_Id { get; set; }
        public Nullable<int> TerminalTemplateId { get; set; }
        public bool IsUpdated { get; set; }
        public Nullable<System.DateTime> LastUpdate { get; set; }
        /// <summary>
        /// IsUpdateNow is a nullable bool, so null is a third state that readers must handle apart
        /// from false.
        /// </summary>
        public Nullable<bool> IsUpdateNow { get; set; }
        public Nullable<System.DateTime> UpdateStartDate { get; set; }
        public Nullable<System.TimeSpan> UpdateTimeFrom { get; set; }
        public Nullable<System.TimeSpan> UpdateTimeTo { get; set; }
        public int Status { get; set; }
        public Nullable<long> WalletAccountId { get; set; }
        public Nullable<System.DateTime> DeployDate { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<int> TerminalTypeId { get; set; }
        public string WT_Domain { get; set; }
        public string WT_PublicKey { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// IsDeleted only flags the row; setting it leaves the row and its relations in place.
        /// </summary>
        public bool IsDeleted { get; set; }
        public Nullable<int> WT_HostRefId { get; set; }
        public Nullable<int> DigQRNodeId { get; set; }
        public bool IsCard { get; set; }
        public bool IsTahweel { get; set; }
        public bool IsPayOnDelivery { get; set; }
        public bool IsMVisa { get; set; }
        /// <summary>
        /// mVisaAccountId pairs with the single mVisaAccount navigation; the mVisaAccounts
        /// collection is a separate relation.
        /// </summary>
        public Nullable<long> mVisaAccountId { get; set; }
        public bool SuspendTahweel { get; set; }
        public bool SuspendmVisa { get; set; }
        public string TerminalEmail { get; set; }
        public string AcquirerTerminalId { get; set; }
        public string Token { get; set; }
        public Nullable<int> SID { get; set; }
        public bool AllowRefund { get; set; }
        public string Lang { get; set; }
        /// <summary>
        /// Lang and Lat are strings here, unlike the double Lat and Lng on Transaction.
        /// </summary>
        public string Lat { get; set; }
        public bool IsDefaultTerminal { get; set; }
        public Nullable<long> BulkTerminalMasterId { get; set; }
        public bool PrivoraPay { get; set; }
        public string TerminalGroup { get; set; }
        public bool EnableMoto { get; set; }
    
        public virtual ApplicationVersion ApplicationVersion { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual BulkTerminalMaster BulkTerminalMaster { get; set; }
        public virtual ICollection<CommunicationLog> CommunicationLogs { get; set; }
        public virtual ConfigurationProfile ConfigurationProfile { get; set; }
        public virtual Host Host { get; set; }
        public virtual ICollection<InventoryItems_InventoryTerminal> InventoryItems_InventoryTerminal { get; set; }
        public virtual ICollection<InventoryItems_SIMCard> InventoryItems_SIMCard { get; set; }
        public virtual ICollection<LBAnonymousData> LBAnonymousDatas { get; set; }
        public virtual ICollection<MerchantRequest> MerchantRequests { get; set; }
        public virtual ICollection<MomoPayCallBackRequest> MomoPayCallBackRequests { get; set; }
        public virtual ICollection<MomoPaySettelmentAfterDelivery> MomoPaySettelmentAfterDeliveries { get; set; }
        public virtual ICollection<QROrder> QROrders { get; set; }
        public virtual ICollection<QROrder> QROrders1 { get; set; }
        public virtual ICollection<mVisaAccount> mVisaAccounts { get; set; }
        public virtual mVisaAccount mVisaAccount { get; set; }
        public virtual ICollection<mVisaOrder> mVisaOrders { get; set; }
        public virtual ICollection<TerminalMerchant> TerminalMerchants { get; set; }
        public virtual ICollection<TerminalActivationAudit> TerminalActivationAudits { get; set; }
        /// <summary>
        /// VposTerminalConfig is a single reference with no key column on this class.
        /// </summary>
        public virtual VposTerminalConfig VposTerminalConfig { get; set; }
    }
}
