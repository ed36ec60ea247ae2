/*
 * Closes the generic ExecuteAlleRio operation over the AlleRioReq request and AlleRioRes response
 * types.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.CubeMessages;
using Framework.Core;
using Framework.Manager;

using Newtonsoft.Json;
using RestSharp;

namespace SOLRANEX.CubeManagement
{
    public class ExecuteAlleRio : ExecuteAlleRio<AlleRioReq, AlleRioRes>
    {
    }
}
