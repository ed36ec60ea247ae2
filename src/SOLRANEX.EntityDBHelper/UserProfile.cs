/*
 * User account row: identity and contact details, optional links to a bank, terminal node,
 * merchant branch and merchant, session and login state, and collections of the approval, audit,
 * login, inventory and merchant rows tied to the user.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class UserProfile
    {
        /// <summary>
        /// Gives every collection an empty HashSet, so a new profile can take related rows with Add
        /// and no null check; Bank, the one single reference, is left null.
        /// </summary>
        public UserProfile()
        {
            this.ApprovalPipelines = new HashSet<ApprovalPipeline>();
            this.ApprovalPipelines1 = new HashSet<ApprovalPipeline>();
            this.ApprovalPipelineErrors = new HashSet<ApprovalPipelineError>();
            this.Audits = new HashSet<Audit>();
            this.BulkDisputeMasters = new HashSet<BulkDisputeMaster>();
            this.InventoryItems_PaperRollHistory = new HashSet<InventoryItems_PaperRollHistory>();
            this.InventoryTerminal_History = new HashSet<InventoryTerminal_History>();
            this.LoginTrials = new HashSet<LoginTrial>();
            this.LoginTrialsDetails = new HashSet<LoginTrialsDetail>();
            this.LoginVerifications = new HashSet<LoginVerification>();
            this.MerchantDatas = new HashSet<MerchantData>();
            this.MerchantDatas1 = new HashSet<MerchantData>();
            this.MerchantDatas2 = new HashSet<MerchantData>();
            this.MerchantRequests = new HashSet<MerchantRequest>();
            this.MerchantRequestMessages = new HashSet<MerchantRequestMessage>();
        }
    
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// LastActivityDate, ExpirationDate and the other nullable values start as null on a new
        /// profile rather than as a default date or false.
        /// </summary>
        public Nullable<System.DateTime> LastActivityDate { get; set; }
        public Nullable<bool> IsOnline { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// BankId and Bank are separate properties, so setting one does not change the other in
        /// this class.
        /// </summary>
        public Nullable<long> BankId { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        /// <summary>
        /// Status is a plain int with no named values here, and it starts at 0 on a new profile.
        /// </summary>
        public int Status { get; set; }
        public string UserType { get; set; }
        public Nullable<long> MerchantBranchId { get; set; }
        public string UserTypeDescription { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public Nullable<int> NotificationMethod { get; set; }
        public Nullable<bool> ForceChangePassword { get; set; }
        public Nullable<System.DateTime> ExpirationDate { get; set; }
        public string FBToken { get; set; }
        public string CurrentSessionId { get; set; }
        public string Lang { get; set; }
        public Nullable<int> CreatedByUserId { get; set; }
    
        public virtual ICollection<ApprovalPipeline> ApprovalPipelines { get; set; }
        /// <summary>
        /// This has the same element type as ApprovalPipelines but is a separate collection; the
        /// name alone does not say which relationship each one holds, so code must choose between
        /// them.
        /// </summary>
        public virtual ICollection<ApprovalPipeline> ApprovalPipelines1 { get; set; }
        public virtual ICollection<ApprovalPipelineError> ApprovalPipelineErrors { get; set; }
        public virtual ICollection<Audit> Audits { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual ICollection<BulkDisputeMaster> BulkDisputeMasters { get; set; }
        public virtual ICollection<InventoryItems_PaperRollHistory> InventoryItems_PaperRollHistory { get; set; }
        public virtual ICollection<InventoryTerminal_History> InventoryTerminal_History { get; set; }
        public virtual ICollection<LoginTrial> LoginTrials { get; set; }
        public virtual ICollection<LoginTrialsDetail> LoginTrialsDetails { get; set; }
        public virtual ICollection<LoginVerification> LoginVerifications { get; set; }
        public virtual ICollection<MerchantData> MerchantDatas { get; set; }
        /// <summary>
        /// MerchantDatas, MerchantDatas1 and MerchantDatas2 are three separate collections of
        /// MerchantData; keep them apart and check which one a change needs.
        /// </summary>
        public virtual ICollection<MerchantData> MerchantDatas1 { get; set; }
        public virtual ICollection<MerchantData> MerchantDatas2 { get; set; }
        public virtual ICollection<MerchantRequest> MerchantRequests { get; set; }
        public virtual ICollection<MerchantRequestMessage> MerchantRequestMessages { get; set; }
    }
}
