// Stands in for the PWMS wallet host: the answer to AccountInq (the program's AccountInqRes); Id 0: no wallet.
namespace Stubs.Pwms.Messages
{
    public class AccountInqRes : PwmsResponseBase
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
