/*
 * Empty DataContract subclass of CubeResponseBase that adds no members of its own.
 */
#region Dependencies
using System.Runtime.Serialization;
using Framework.Definitions.Cube;
#endregion

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class IdentityResponseBase:CubeResponseBase
    {
       
    }
}
