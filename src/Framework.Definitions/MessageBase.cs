/*
 * Empty data-contract root; RequestBase and ResponseBase derive from it and add nothing.
 */
using System.Runtime.Serialization;

namespace Framework.Definitions
{
    [DataContract]
    public class MessageBase
    {

    }

    [DataContract]
    public class RequestBase : MessageBase
    {

    }

    [DataContract]
    public class ResponseBase : MessageBase
    {

    }
}
