/*
 * Response data contract with no members of its own; everything it carries comes from
 * ResponseBase.
 */
using System.Runtime.Serialization;
using Framework.Definitions;
using Common.DbPropertyLayer;

namespace Common.Message.Framework.core
{ 
    [DataContract]
    public class AddMomoPayMasterTransactionsServiceRes: ResponseBase
    {
    }
}
