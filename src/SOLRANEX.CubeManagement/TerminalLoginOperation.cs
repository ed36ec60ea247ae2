/*
 * Binds the generic TerminalLogin operation to the TerminalLoginModel request and
 * TerminalLoginResponse response types as a concrete, non-generic class.
 */
namespace SOLRANEX.CubeManagement
{
    using Common.DbPropertyLayer;
    using Common.Constants;
    using SOLRANEX.DBHelper;
    using Framework.Core;
    using Common.Exceptions;
    using SOLRANEX.Security;
    using Newtonsoft.Json;
    using Framework.Manager;
    using Common.Message.CubeMessages;
    using System.Security.Cryptography;


    using Framework.Manager.OtherServices;

    public class TerminalLogin : TerminalLogin<TerminalLoginModel, TerminalLoginResponse>
    {
    }
}
