/*
 * Declares a WCF contract for bulk terminals, with separate validate and save operations that each
 * take their own TerminalMessages request.
 */
using System.ServiceModel;
using Common.Message.TerminalMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ITerminalManagement
    {
        [OperationContract]
        ValidateBulkTerminalRes ValidateBulkTerminal(ValidateBulkTerminalReq request);

        [OperationContract]
        SaveBulkTerminalRes SaveBulkTerminal(SaveBulkTerminalReq request);
    }
}
