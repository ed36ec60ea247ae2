/*
 * Holds a BIN string for a bank. Data annotations give the validation messages shown when either
 * value is missing.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class InstallmentBin
    {
        public virtual long Id { get; set; }
         [Required(ErrorMessage = "Please select Bank")]
        public virtual long BankId { get; set; }
         [Required(ErrorMessage = "Please enter BIN")]
        public virtual string Bin { get; set; }
    }
}
