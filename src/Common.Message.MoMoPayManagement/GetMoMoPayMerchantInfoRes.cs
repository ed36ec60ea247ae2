/*
 * Declares no members; it relies only on ResponseBase.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class GetMoMoPayMerchantInfoRes : ResponseBase
    {
    }
}
