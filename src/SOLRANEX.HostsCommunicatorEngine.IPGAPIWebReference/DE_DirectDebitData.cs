// A type of the IPG API web reference that its generated fragment (Reference.cs) refers to.
namespace SOLRANEX.HostsCommunicatorEngine.IPGAPIWebReference
{
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class DE_DirectDebitData
    {
        /// <summary>
        /// Bank account for a direct debit, given as BankCode with AccountNumber or as IBAN with
        /// BIC.
        /// </summary>
        public string BankCode { get; set; }
        public string AccountNumber { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
    }
}
