// A type of the IPG API web reference that its generated fragment (Reference.cs) refers to.
namespace SOLRANEX.HostsCommunicatorEngine.IPGAPIWebReference
{
    using System.Xml.Serialization;

    /// <summary>An IPG API transaction; TransactionValues carries the values of one.</summary>
    [XmlType(Namespace = "http://ipg-online.com/ipgapi/schemas/v1")]
    public partial class Transaction
    {
    }
}
