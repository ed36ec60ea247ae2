/*
 * An empty data contract, which serializes with no members.
 */
using System.Runtime.Serialization;

namespace SOLRANEX.Utilities
{
    [DataContract]
    public class NotificationObject
    {
    }
}
