/*
 * A data contract with no members, so serializing it writes no fields.
 */
using System.Runtime.Serialization;

namespace Common.Message.InvoiceCloudMessages
{
    [DataContract]
    public class BillerCategoryRec
    {
    }
}
