/*
 * Declares no members of its own, so it carries only what ResponseBase holds.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class AddAutoSettlementTransactionServiceRes : ResponseBase
    {
    }
}
