/*
 * Empty request type for fetching all banks along with their BankWithDtf data.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchAllBankWithDtfRequest : TransformRequestBase
    { }
}
