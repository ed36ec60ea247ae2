/*
 * Carries the [DataContract] attribute but has no members of its own.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.Invoice
{
    [DataContract]
    public class FieldRecBase
    {
    }
}
