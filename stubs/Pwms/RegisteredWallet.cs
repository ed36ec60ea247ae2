// Stands in for the PWMS wallet host: a merchant wallet it was told of.
namespace Stubs.Pwms
{
    public class RegisteredWallet
    {
        public int Id { get; set; }
        public string Mid { get; set; }
        public string MobileNumber { get; set; }
        public string Name { get; set; }
        public long TerminalId { get; set; }
        public bool Suspended { get; set; }
        public string MerchantIdTahweel { get; set; }
    }
}
