/*
 * Links a Bin string to a BankId and a HostRefId, each marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TransactionRoute
    {
        public virtual Int64 Id { get; set; }
        [Required(ErrorMessage = "Please select Bank")]
        public virtual Int64 BankId { get; set; }
        [Required(ErrorMessage = "Please select Host")]
        public virtual Int32 HostRefId { get; set; }
        /// <summary>
        /// By default Required rejects a Bin that is null, empty or only whitespace, and reports
        /// the given message.
        /// </summary>
        [Required(ErrorMessage = "Please enter BIN")]
        public virtual string Bin { get; set; }
    }
}
