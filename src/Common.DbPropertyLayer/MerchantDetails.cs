/*
 * Three merchant read models: a grid row for merchant search with a total count and a pipeline
 * lock flag, a branch row that extends SearchMerchantBranch with user contact and location text,
 * and a set of merchant, sub-merchant and aggregator ids with a Tahweel flag.
 */
namespace Common.DbPropertyLayer
{
    public class SearchMerchantGrid
    {
        /// <summary>
        /// TotalCount is carried on every grid row alongside that row's own data.
        /// </summary>
        public virtual int TotalCount { get; set; }
        public virtual bool IsLockForPipelineApproval { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual decimal MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual bool IsTerminalsActive { get; set; }
        public virtual string AcquirerId { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual int Terminals { get; set; }
        /// <summary>
        /// WalletAccountId and mVisaAccountId are nullable, so a missing account shows as null,
        /// independently of the IsmVisa and IsTahweel flags.
        /// </summary>
        public virtual long? WalletAccountId { get; set; }
        public virtual long? mVisaAccountId { get; set; }
        public virtual bool IsmVisa { get; set; }
        public virtual bool IsTahweel { get; set; }
    }

    /// <summary>
    /// Adds four string fields to those of SearchMerchantBranch.
    /// </summary>
    public class DoSearchMerchantBranch : SearchMerchantBranch
    {
        public virtual string UserEmail { get; set; }

        public virtual string UserPhone { get; set; }
        public virtual string UserName { get; set; }
        public virtual string StateCityName { get; set; }
    }

    public class SubMerchantIds
    {
        
        public virtual bool IsTahweel { get; set; }
        /// <summary>
        /// All three ids are nullable, so any of them can be absent while IsTahweel still reads
        /// false by default.
        /// </summary>
        public virtual int? MerchantRefID { get; set; }
        public virtual int? SubMerchantId { get; set; }
     
        public virtual int? AggregatorSubMerchantId { get; set; }
    }
}
