/*
 * Represents one row of a terminal search grid: terminal identity and type, owning merchant,
 * status, deletion and update flags, and a TotalCount repeated on every row.
 */
namespace Common.DbPropertyLayer
{
    public class SearchTerminalGrid
    {
        public virtual int TotalCount { get; set; }
        public virtual int NodeId { get; set; }
        public virtual decimal TerminalID { get; set; }
        public virtual string TerminalType { get; set; }
        public virtual int TerminalTypeId { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string Name { get; set; }
        public virtual string SerialNumber { get; set; }
        public virtual int Status { get; set; }
        public virtual string MerchantName { get; set; }
        /// <summary>
        /// MerchantRefID is a string here, though the merchant classes store MerchantRefId as an
        /// int; TerminalID stays a decimal, as in Terminal.
        /// </summary>
        public virtual string MerchantRefID { get; set; }
        public virtual bool? CanBeDeleted { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual int? ConfigurationProfile_Id { get; set; }
        public virtual bool IsUpdated { get; set; }
        public virtual bool MerchantIsPayLink { get; set; }
    }
}
