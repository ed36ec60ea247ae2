/*
 * Serves bank fetch requests by passing them to a new FetchBank operation through the shared
 * PrivoraBill helper, with no logic of its own.
 */
using Common.Message.PrivoraBillMessages;
using SOLRANEX.PrivoraBillManagement;
using SOLRANEX.Services.Interfaces.PrivoraBill;

namespace SOLRANEX.Services.PrivoraBill
{
    public class BankService : PrivoraBillServiceBase, IBank
    {
        public FetchBankRes Fetch(FetchBankReq request)
        {
            return ExecuteOperation<FetchBank, FetchBankReq, FetchBankRes>(request);
        }

    }
}
