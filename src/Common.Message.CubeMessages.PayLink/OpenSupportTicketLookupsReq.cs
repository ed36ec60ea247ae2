/*
 * Request with no members of its own. It asks for the support ticket lookups using only
 * PayLinkRequestBase fields.
 */
using Framework.Definitions.DataContract;
using Common.Message.UserManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    public class OpenSupportTicketLookupsReq : PayLinkRequestBase
    {
    }
}
