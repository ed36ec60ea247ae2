/*
 * Holds a bank's code, name, active flag, logos, host order, settlement cycle counters and mVisa
 * flag, and is the hub that thirty collections of related rows hang from, such as merchants,
 * terminals, hosts, users, inventory, fees and reports. The constructor creates each collection as
 * an empty HashSet so code can add related rows to a new Bank without null checks. Every
 * collection property keeps a public setter, so code that replaces one can still set it to null.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Bank
    {
        /// <summary>
        /// Each HashSet starts empty; a related object added twice as the same instance is stored
        /// once, and the sets are independent, so adding a merchant here does not touch
        /// MerchantDatas or any other set.
        /// </summary>
        public Bank()
        {
            ApplicationVersions = new HashSet<ApplicationVersion>();
            ApprovalPipelines = new HashSet<ApprovalPipeline>();
            ConfParameters = new HashSet<ConfParameter>();
            FraudReports = new HashSet<FraudReport>();
            NPSSettlements = new HashSet<NPSSettlement>();
            BankConfigurations = new HashSet<BankConfiguration>();
            BankHosts = new HashSet<BankHost>();
            BillingHistoryFiles = new HashSet<BillingHistoryFile>();
            BankOnusBins = new HashSet<BankOnusBin>();
            BankSVADetailsReports = new HashSet<BankSVADetailsReport>();
            BankSVANodeReports = new HashSet<BankSVANodeReport>();
            BulkDisputeMasters = new HashSet<BulkDisputeMaster>();
            DataTransferFiles = new HashSet<DataTransferFile>();
            Fees = new HashSet<Fee>();
            GroupCategoryCodeRelations = new HashSet<GroupCategoryCodeRelation>();
            Hosts = new HashSet<Host>();
            InventoryItems = new HashSet<InventoryItem>();
            InventoryItems_PaperRoll = new HashSet<InventoryItems_PaperRoll>();
            InventoryItems_InventoryTerminal = new HashSet<InventoryItems_InventoryTerminal>();
            InventoryItems_SIMCard = new HashSet<InventoryItems_SIMCard>();
            Merchants = new HashSet<Merchant>();
            MerchantDatas = new HashSet<MerchantData>();
            mVisaAccounts = new HashSet<mVisaAccount>();
            SMSLogs = new HashSet<SMSLog>();
            SystemPrefrences = new HashSet<SystemPrefrence>();
            TahweelSchemes = new HashSet<TahweelScheme>();
            Terminals = new HashSet<Terminal>();
            TerminalTemplates = new HashSet<TerminalTemplate>();
            TransactionRoutes = new HashSet<TransactionRoute>();
            UserProfiles = new HashSet<UserProfile>();
        }

        /// <summary>
        /// Id is a long key; ApprovalPipeline.BankId also uses long, while
        /// ApplicationVersion.BankId is long?, so a version may have no bank.
        /// </summary>
        public long Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public DateTime InsertionDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        /// <summary>
        /// Logo and MonoLogo hold raw bytes or null; an array is stored by reference, so changing
        /// it after assignment changes what this Bank holds.
        /// </summary>
        public byte[] Logo { get; set; }
        public byte[] MonoLogo { get; set; }
        /// <summary>
        /// HostsOrder is a plain string with no format enforced by this class.
        /// </summary>
        public string HostsOrder { get; set; }
        /// <summary>
        /// LastSettCycleNum is a non-nullable int that starts at 0, while LastSettCycleDate is
        /// nullable, so a bank with no cycle yet reads 0 and null.
        /// </summary>
        public int LastSettCycleNum { get; set; }
        public DateTime? LastSettCycleDate { get; set; }
        /// <summary>
        /// IsmVisa is a flag on the bank itself, separate from the mVisaAccounts collection, so
        /// this class does not keep the two in step.
        /// </summary>
        public bool IsmVisa { get; set; }

        public virtual ICollection<ApplicationVersion> ApplicationVersions { get; set; }
        public virtual ICollection<ApprovalPipeline> ApprovalPipelines { get; set; }
        public virtual ICollection<ConfParameter> ConfParameters { get; set; }
        public virtual ICollection<FraudReport> FraudReports { get; set; }
        public virtual ICollection<NPSSettlement> NPSSettlements { get; set; }
        public virtual ICollection<BankConfiguration> BankConfigurations { get; set; }
        public virtual ICollection<BankHost> BankHosts { get; set; }
        public virtual ICollection<BillingHistoryFile> BillingHistoryFiles { get; set; }
        public virtual ICollection<BankOnusBin> BankOnusBins { get; set; }
        public virtual ICollection<BankSVADetailsReport> BankSVADetailsReports { get; set; }
        public virtual ICollection<BankSVANodeReport> BankSVANodeReports { get; set; }
        public virtual ICollection<BulkDisputeMaster> BulkDisputeMasters { get; set; }
        public virtual ICollection<DataTransferFile> DataTransferFiles { get; set; }
        public virtual ICollection<Fee> Fees { get; set; }
        public virtual ICollection<GroupCategoryCodeRelation> GroupCategoryCodeRelations { get; set; }
        public virtual ICollection<Host> Hosts { get; set; }
        public virtual ICollection<InventoryItem> InventoryItems { get; set; }
        public virtual ICollection<InventoryItems_PaperRoll> InventoryItems_PaperRoll { get; set; }
        public virtual ICollection<InventoryItems_InventoryTerminal> InventoryItems_InventoryTerminal { get; set; }
        public virtual ICollection<InventoryItems_SIMCard> InventoryItems_SIMCard { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }
        public virtual ICollection<MerchantData> MerchantDatas { get; set; }
        public virtual ICollection<mVisaAccount> mVisaAccounts { get; set; }
        public virtual ICollection<SMSLog> SMSLogs { get; set; }
        public virtual ICollection<SystemPrefrence> SystemPrefrences { get; set; }
        public virtual ICollection<TahweelScheme> TahweelSchemes { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }
        public virtual ICollection<TerminalTemplate> TerminalTemplates { get; set; }
        public virtual ICollection<TransactionRoute> TransactionRoutes { get; set; }
        public virtual ICollection<UserProfile> UserProfiles { get; set; }
    }
}
