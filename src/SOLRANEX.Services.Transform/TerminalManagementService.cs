/*
 * Exposes the two steps of a bulk terminal upload, checking the file and saving its valid rows.
 * Each step runs as its own operation.
 */
using Common.Message.TerminalMessages;
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.TerminalManagement;

namespace SOLRANEX.Services.Transform
{
    public class TerminalManagementService : SOLRANEXTransformServiceBase, ITerminalManagement
    {
        public ValidateBulkTerminalRes ValidateBulkTerminal(ValidateBulkTerminalReq request)
        {
            // The operation classes are written with their namespace; they share their names with
            // the methods here.
            return ExecuteOperation<SOLRANEX.TerminalManagement.ValidateBulkTerminal, ValidateBulkTerminalReq, ValidateBulkTerminalRes>(request);
        }

        public SaveBulkTerminalRes SaveBulkTerminal(SaveBulkTerminalReq request)
        {
            return ExecuteOperation<SOLRANEX.TerminalManagement.SaveBulkTerminal, SaveBulkTerminalReq, SaveBulkTerminalRes>(request);
        }
    }
}
