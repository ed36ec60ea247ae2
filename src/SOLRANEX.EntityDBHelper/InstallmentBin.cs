/*
 * Pairs a required bank id with a BIN kept as a string, with no navigation properties. As a string
 * it keeps leading zeros, e.g. "0123", which an int would drop.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class InstallmentBin
    {
        public int Id { get; set; }
        public long BankId { get; set; }
        public string Bin { get; set; }
    }
}
