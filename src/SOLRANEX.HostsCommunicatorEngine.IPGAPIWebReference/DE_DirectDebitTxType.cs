// A type of the IPG API web reference that its generated fragment (Reference.cs) refers to.
namespace SOLRANEX.HostsCommunicatorEngine.IPGAPIWebReference
{
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://ipg-online.com/ipgapi/schemas/v1")]
    public enum DE_DirectDebitTxType
    {
        sale,
        /// <summary>
        /// The @ lets the C# keyword void serve as the enum member, and so as the XML value void.
        /// </summary>
        @void
    }
}
