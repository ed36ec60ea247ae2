/*
 * Extends Terminal with TotalCount and display fields: serial and version numbers, terminal type,
 * merchant name, ids and PayLink flag, a deletability flag, branch code, and two external ids.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class SearchTerminal : Terminal
    {
        public virtual int TotalCount { get; set; }
        public virtual string SerialNumber { get; set; }
        public virtual string VersionNo { get; set; }
        public virtual string TerminalType { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string MerchantRefID { get; set; }
        public virtual bool MerchantIsPayLink { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false.
        /// </summary>
        public virtual bool? CanBeDeleted { get; set; }
        public virtual string BranchCode { get; set; }
        public virtual string MeezaDigitalID { get; set; }
        public virtual string mVisaID { get; set; }


    }
}
