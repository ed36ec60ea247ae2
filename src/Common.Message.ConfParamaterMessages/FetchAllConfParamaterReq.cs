/*
 * Empty request type for loading all ConfParameter records, adding nothing to
 * TransformRequestBase.
 */
using Framework.Definitions;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class FetchAllConfParamReq : TransformRequestBase
    { }
}
