/*
 * Reply to merchant registration, built on the Ext response base.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class RegisterMerchantRes : PrivoraBillExtResponseBase
    {
    }
}
